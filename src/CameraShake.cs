using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the main camera: each offset is added at the end of the frame, after CameraController's
/// LateUpdate, and taken off again in the next Update.
/// </summary>
public class CameraShake : MonoBehaviour {
	
	private Vector3 _Shake;
	
	public void DoShake(float amount) {
		StartCoroutine(ShakeCoroutine(amount));
	}
	
	void Update() {
		transform.position -= _Shake;
		_Shake = Vector3.zero;
	}
	
	IEnumerator ShakeCoroutine(float amount) {
		for(float time = 0.5f; time > 0; time -= Time.deltaTime) {
			yield return new WaitForEndOfFrame();
			Vector3 offset = new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), Random.Range(-amount, amount));
			_Shake += offset;
			transform.position += offset;
		}
	}
}
