/*
 * Stops the Animation at start, then plays the default clip after _Delay seconds.
 */
using UnityEngine;
using System.Collections;

public class AnimationDelay : MonoBehaviour {

	public float _Delay;
	
	IEnumerator Start() {
		GetComponent<Animation>().Stop();
		yield return new WaitForSeconds(_Delay);
		GetComponent<Animation>().Play();
	}
}
