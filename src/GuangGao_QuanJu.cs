using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The ad settings, on the object tagged Musice. GgType 2 or 3 turns the ad-reward buttons on.
/// </summary>
public class GuangGao_QuanJu : MonoBehaviour {
	
	public int GgType;
	
	// 主界面插屏广告
	public void ZhuJieMian1() {
		ShowInterstitial();
	}
	
	// 弹出插屏广告
	public void TangGuangGao() {
		ShowInterstitial();
	}
	
	void ShowInterstitial() {
		if(Advertisement.IsReady("video")) {
			Advertisement.Show("video");
		}
	}
}
