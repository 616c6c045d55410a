/*
 * Pins this object at the target's x plus 300, a y of -5 and the target's z.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
	
	public Transform _Target;
	private Transform _Transform;
	
	void Start() {
		_Transform = transform;
	}
	
	void LateUpdate() {
		_Transform.position = new Vector3(_Target.position.x + 300.0f, -5.0f, _Target.position.z);
	}
}
