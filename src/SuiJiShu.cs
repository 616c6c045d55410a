/// <summary>
/// Shows a message to the player the way the game shows its messages: MenuManager's popup.
/// </summary>
public static class SuiJiShu {
	
	public static void MakeToast(string text) {
		MenuManager.Instance._Popup.SetActive(true);
		MenuManager.Instance._PopLabel.text = text;
	}
}
