/*
 * On each enable, calls TangGuangGao on the GuangGao_QuanJu of the Musice-tagged object.
 */
using UnityEngine;

public class MeiCiTan : MonoBehaviour {

	
	void Start () {
	
	}
	
	
	void Update () {
	
	}
	
	void OnEnable(){
		GameObject.FindGameObjectWithTag("Musice").GetComponent<GuangGao_QuanJu>().TangGuangGao ();
	}
}
