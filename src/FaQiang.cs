/*
 * Grants a 1000-coin reward up to five times per calendar day. The count is kept in PlayerPrefs
 * under "ChiShu12312" and the last claim date under "PuFuJieMianGG_QianDaoShiJian". Awake clears
 * the count when that date is not today. OnEnable hides the object unless GuangGao_QuanJu.GgType
 * is 2 or 3 and fewer than five claims were made. AnZuoHuiDiao pays out, stores the date and the
 * new count, and hides the object at the fifth claim.
 */
using UnityEngine;
using System;

public class FaQiang : MonoBehaviour {

	DateTime today ;
	DateTime signData ;
	
	void Awake () {
		//获取系统时间
		today = DateTime.Now.ToLocalTime () ;
		
		//获取上次领奖时间
		signData = DateTime.Parse (PlayerPrefs.GetString ("PuFuJieMianGG_QianDaoShiJian", DateTime.MinValue.ToString ())) ;
		
		//领取奖励逻辑（如果不是同一天则重置领奖次数=0）
		if (!IsOneDay (today, signData)) {
			// Awake runs before OnEnable, so a stale count is cleared before the limit check. A
			// missing date parses as DateTime.MinValue and so always counts as another day.
			PlayerPrefs.DeleteKey("ChiShu12312");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable(){
		//判断(赠送广告类型 和 领奖次数 5次有限制)
		int type =  GameObject.FindGameObjectWithTag("Musice").GetComponent<GuangGao_QuanJu>().GgType ;
		int num = PlayerPrefs.GetInt("ChiShu12312",0);
		print(num);
		if((type !=2 && type !=3) ||  num >= 5 ){
			gameObject.SetActive(false);
		}
	}
	
	//播放广告
	public void GuangGao () {
		new GuangGaoTool().JiHuoGuangGao(true);
		//弹出提示文字
		new GuangGaoTool().TuShi("点击广告免费领取1000金币");
	}
	
	public void AnZuoHuiDiao () {
		//领奖一次加一
		int num = PlayerPrefs.GetInt ("ChiShu12312", 0) + 1;
		
		//送出1000金币
		GameObject.FindGameObjectWithTag("MenuManager").GetComponent<MenuManager>().AddCoin(1000,false);
		
		//提示玩家获取金币
		new GuangGaoTool().TuShi("已成功获得1000金币");
		
		//记录本次领奖时间
		PlayerPrefs.SetString ("PuFuJieMianGG_QianDaoShiJian", today.ToString ()) ;
		
		//领奖次数+1
		PlayerPrefs.SetInt ("ChiShu12312", num) ;
		print(num);
		print(PlayerPrefs.GetInt("ChiShu12312",0));
		//判断玩家是否达到领取上限5次
		if (num >= 5) {
			gameObject.SetActive(false);
		}
	}
	
	public void AnZuoHuiDiaoOV () {
		//提示领取失败
		SuiJiShu.MakeToast ("未成功点击广告无法领取奖励") ;
	}
	
	bool IsOneDay (DateTime t1, DateTime t2) {
		return t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day ;
	}

	bool NeedClean () {
		DateTime now = GetMonday (today) ;
		DateTime pre = GetMonday (signData) ;
		return IsOneDay (now, pre) ;
	}

	DateTime GetMonday (DateTime t) {
		int dayOfWeek = (int)t.DayOfWeek ;
		dayOfWeek = dayOfWeek == 0 ? 7 : dayOfWeek ;
		return t.AddDays (1 - dayOfWeek) ;
	}
	
}
