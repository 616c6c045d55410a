/*
 * Spins the coin at 50 degrees per second; any collider whose root is tagged Player collects it
 * for 5 coins.
 */
using UnityEngine;

public class CoinController : MonoBehaviour {
	
	void Update () {
		transform.Rotate(0, Time.deltaTime * 50, 0);
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.transform.root.tag == "Player") {
			MenuManager.Instance.AddCoin(5, true);
			Instantiate(MenuManager.Instance._CoinCollect, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
