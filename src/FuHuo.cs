using UnityEngine;
using UnityEngine.UI;

public class FuHuo : MonoBehaviour
{
 
	public FuHuo ()
	{
	
	}
	private void Start()
	{


	}
	private void Update()
	{
	}
	/// <summary>
	/// Hides this object on enable unless the GgType on the object tagged "Musice" is 2 or 3.
	/// </summary>
	private void  OnEnable(){
		int temp = GameObject.FindGameObjectWithTag("Musice").GetComponent<GuangGao_QuanJu>().GgType;
		if (temp != 2 &&temp != 3) {
			gameObject.SetActive(false);
				}
			}
	public void GuangGao(){
		GuangGaoTool g=new GuangGaoTool();
		// Calls JiHuoGuangGao with true, then shows a prompt through a second, new GuangGaoTool.
		g.JiHuoGuangGao(true);
		new GuangGaoTool().TuShi("点击广告免费复活");
		
	}
	public void AnZuoHuiDiao(){
		// Calls StartLevel1 on the tagged MenuManager, then shows the success prompt.
		GameObject.FindGameObjectWithTag("MenuManager").GetComponent<MenuManager>().StartLevel1();
		new GuangGaoTool().TuShi("成功复活");
	}
	public void AnZuoHuiDiaoOV(){
		SuiJiShu.MakeToast("未成功点击广告无法复活");
	}

}
