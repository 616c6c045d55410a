/*
 * Watches key presses for the sequence in cheatCode and adds 500 coins through MenuManager once it
 * is typed in order.
 */
using UnityEngine;

public class CheatCode : MonoBehaviour {

    private string[] cheatCode;
    private int index;
	
	void Start () {
        cheatCode = new string[]{"c", "o", "g", "g"};
        index = 0;
	}
	
	void Update () {
		if (Input.anyKeyDown) {
            if (Input.GetKeyDown(cheatCode[index])) {
                index++;
            }
            else {
                // A wrong key resets progress.
                index = 0;
            }
        }
        if (index == cheatCode.Length) {
            MenuManager.Instance.AddCoin(500, false);
            index = 0;
        }
	}
}
