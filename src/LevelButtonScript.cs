/*
 * Level-select button whose unlocked state is the presence of a PlayerPrefs key named after the
 * level. Free levels and levels with a saved key show "Select". Pressing a locked button opens
 * MenuManager's buy popup and passes this button to it.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelButtonScript : MonoBehaviour {
	
	public string _LevelName;
	public Text _PriceLabel;
	public GameObject _CoinSprite;
	
	public int _LevelCost;
	
	private bool _LevelLocked = true;
	
	void Start() {
		CheckLevel();
	}
	
	void CheckLevel() {
		if(_LevelCost == 0) {
			UnlockLevel();
		} else {
			_PriceLabel.text = "" + _LevelCost;
			if(PlayerPrefs.HasKey(_LevelName)) {
				UnlockLevel();
			}
		}
	}
	
	public void UnlockLevel() {
		// Only a first unlock writes and saves the key.
		if(!PlayerPrefs.HasKey(_LevelName)) {
			_PriceLabel.text = "Select";
			_LevelLocked = false;
			_CoinSprite.SetActive(false);
			PlayerPrefs.SetInt(_LevelName, 0);
				PlayerPrefs.Save ();
		} else {
			_PriceLabel.text = "Select";
			_LevelLocked = false;
			_CoinSprite.SetActive(false);
		}
	}
	
	public void LoadLevel() {
		MenuManager.Instance.PlayButtonSound();
		if(!_LevelLocked) {
			MenuManager.Instance.LoadLevel(_LevelName);
		} else {
			MenuManager.Instance.ShowLevelBuyPopup(this);
		}
	}
}
