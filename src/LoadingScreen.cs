/*
 * On start, loads the scene at _LevelIndex in the background and shows its progress in
 * _LoadingLabel each frame until loading ends; the button methods open store pages.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {

	public int _LevelIndex = 1; // Level to load
	public string locktoSite = "www.kongregate.com";
	public Text _LoadingLabel;

	IEnumerator Start() {

		AsyncOperation async = Application.LoadLevelAsync (_LevelIndex);
		
		while(!async.isDone) {
			// A progress of 0.456 becomes 46 after rounding, shown as 46 %.
			_LoadingLabel.text = "LOADING\n" + Mathf.RoundToInt(async.progress * 100) + " %";
			yield return new WaitForEndOfFrame();
		}
		yield return async;
	}
	
	public void COGGButton() {
		Application.OpenURL("http://www.appstore.com/ObnoNor");
	}
	
	public void AppStoreButton() {
		Application.OpenURL("http://www.appstore.com/ATVIndustrial");
	}
	
	public void GooglePlayButton() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.elvazo.quadbike3d");
	}
	
}
