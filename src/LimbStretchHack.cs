/*
 * Restores the starting local position every LateUpdate, after animation runs, so animated
 * position offsets never show.
 */
using UnityEngine;

public class LimbStretchHack : MonoBehaviour {
	
	private Vector3 startPosition;
	private Transform _Transform;
	
	public void Start() {
		startPosition = transform.localPosition;
		_Transform = transform;
	}

	public void LateUpdate() {
		_Transform.localPosition = startPosition;
	}
}
