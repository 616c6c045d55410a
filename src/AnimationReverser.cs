/*
 * Plays the named clip backwards at once, by negating its speed and starting from its last frame.
 */
using UnityEngine;

public class AnimationReverser : MonoBehaviour {
	
	public string _ClipName;
	
	void Start() {
		GetComponent<Animation>()[_ClipName].speed = -1;
		GetComponent<Animation>()[_ClipName].time = GetComponent<Animation>()[_ClipName].length;
		GetComponent<Animation>().Play(_ClipName);
	}	
}
