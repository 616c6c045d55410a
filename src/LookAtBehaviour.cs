/*
 * Turns this object each frame to face Target, when one is set.
 */
using UnityEngine;

public class LookAtBehaviour : MonoBehaviour {
	public Transform Target;

	private void Update() {
		if(Target != null) {
			transform.LookAt(Target);
		}
	}
}
