/*
 * Pushes a Player-tagged rigidbody along this object's up axis while it stays inside the trigger.
 */
using UnityEngine;

public class FanController : MonoBehaviour {
	
	public float _Strength = 10.0f;
	
	void OnTriggerStay(Collider other) {
		if(other.tag == "Player") {
			other.GetComponent<Rigidbody>().AddForce(transform.up * _Strength * Time.deltaTime, ForceMode.Force);
		}
	}
}
