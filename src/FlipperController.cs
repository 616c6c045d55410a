/*
 * Initialises _Timer from the inspector value _TimerMax when the object starts.
 */
using UnityEngine;

public class FlipperController : MonoBehaviour {

	private float _Timer;
	public float _TimerMax = 3.0f; 
	
	void Start () {
		_Timer = _TimerMax;
	}
	
	void FixedUpdate () {
	}
}
