/*
 * Hides every descendant when enabled, then reveals them once, the first time a collider tagged
 * Player enters this trigger.
 */
using UnityEngine;

public class ActivateOnTrigger : MonoBehaviour {
	
	public Transform[] _ObjectsToEnable;
	private bool _HasTriggered;
	
	void OnEnable() {
		_ObjectsToEnable = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform temp in _ObjectsToEnable) {
			// The list includes this object's own Transform, so it is skipped.
			if(temp != transform) {
				temp.gameObject.SetActive(false);
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(_HasTriggered) return;
		if(other.tag == "Player") {
			_HasTriggered = true;
			foreach(Transform temp in _ObjectsToEnable) {
				if(temp != transform) {
					temp.gameObject.SetActive(true);
				}
			}
		}
	}
		
}
