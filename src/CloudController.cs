/*
 * Drifts the cloud right at one unit per second; past x = 20 it jumps back to x = -40 at a random
 * new height and depth.
 */
using UnityEngine;

public class CloudController : MonoBehaviour {
	
	private Transform _Transform;
	
	void Start () {
		_Transform = transform;
		_Transform.localPosition = new Vector3(Random.Range(-20, 20), Random.Range(2, 5), Random.Range(-10, -20));
	}
	
	void Update () {
		Vector3 pos = _Transform.localPosition;
		if(pos.x > 20) {
			_Transform.localPosition = new Vector3(-40.0f, Random.Range(2, 5), Random.Range(-10, -20));
		} else {
			pos += Vector3.right * Time.deltaTime;
			_Transform.localPosition = pos;
		}
	}
}
