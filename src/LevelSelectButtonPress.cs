/*
 * ButtonPress hides the object named InGameGUI and destroys the one named Motorcycle before
 * MenuManager.PausePressed; RestartPress forwards to MenuManager.
 */
using UnityEngine;

public class LevelSelectButtonPress : MonoBehaviour {
	
	public void ButtonPress() {
		GameObject inGameGUI = GameObject.Find("InGameGUI");
		if(inGameGUI != null) {
			inGameGUI.SetActive(false);
		}
		GameObject motorcycle = GameObject.Find("Motorcycle");
		if(motorcycle != null) {
			Destroy(motorcycle);
		}
		MenuManager.Instance.PausePressed();
	}
	
	public void RestartPress() {
		MenuManager.Instance.Restart();
	}
}
