/*
 * Plays one named clip after _Delay seconds at _Speed, forwards or backwards.
 */
using UnityEngine;
using System.Collections;

public class AnimationMod : MonoBehaviour {

	public string _ClipName;
	public bool _Reverse;
	public float _Delay;
	public float _Speed = 1;
	
	IEnumerator Start() {
		GetComponent<Animation>().Stop();
		// Backwards playback needs a negative speed and a starting time at the clip's end.
		if(_Reverse) {
			GetComponent<Animation>()[_ClipName].speed = -_Speed;
			GetComponent<Animation>()[_ClipName].time = GetComponent<Animation>()[_ClipName].length;
		} else {
			GetComponent<Animation>()[_ClipName].speed = _Speed;
		}
		yield return new WaitForSeconds(_Delay);
		GetComponent<Animation>().Play(_ClipName);
	}
}
