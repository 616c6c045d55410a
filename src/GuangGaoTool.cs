using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

/// <summary>
/// Plays the rewarded ad for the button that was clicked and answers that button alone:
/// AnZuoHuiDiao when the ad finished, AnZuoHuiDiaoOV otherwise.
/// </summary>
public class GuangGaoTool {
	
	public void JiHuoGuangGao(bool jiangLi) {
		GameObject button = EventSystem.current.currentSelectedGameObject;
		ShowOptions options = new ShowOptions { resultCallback = result => {
			if(button) {
				button.SendMessage(result == ShowResult.Finished ? "AnZuoHuiDiao" : "AnZuoHuiDiaoOV");
			}
		} };
		Advertisement.Show("rewardedVideo", options);
	}
	
	// 提示
	public void TuShi(string text) {
		SuiJiShu.MakeToast(text);
	}
}
