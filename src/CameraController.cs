/*
 * Chase camera that, each LateUpdate, moves to the target's position plus _Offset and turns toward
 * the target plus _LookOffset. Awake records the starting pose and offsets.
 * SetCharacterScreenCamera and ResetCamera restore them, and ResetCamera also points the FxPro
 * depth-of-field at the new target. The _OffsetA, _OffsetB and _OffsetC flags switch once to
 * presets 0, 1 and 2 of _Offsets and _LookOffsets, so both arrays need three entries.
 */
using UnityEngine;
using System.Collections;

public class CameraController : MonoBehaviour {
	
	static public CameraController Instance;
	
	public Transform target;
	public Vector3 _Offset;
	public Vector3 _LookOffset;
	private Vector3 _SavedOffset;
	private Vector3 _SavedLookOffset;
	
	private Transform _Transform;
	private Vector3 _OriginalPosition;
	private Quaternion _OriginalRotation;
	
	FxPro _FXPro;
	public bool _OffsetA;
	public bool _OffsetB;
	public bool _OffsetC;
	public Vector3[] _Offsets;
	public Vector3[] _LookOffsets;
	
	void Awake() {
		Instance = this;
		_Transform = transform;
		_OriginalPosition = _Transform.position;
		_OriginalRotation = _Transform.rotation;
		
		_FXPro = GetComponent<FxPro>();
		
		_SavedOffset = _Offset;
		_SavedLookOffset = _LookOffset;
	}
	
	public void SetCharacterScreenCamera() {
		_Transform.position = _OriginalPosition;
		_Transform.rotation = _OriginalRotation;
	}
	
	public void ResetCamera(Transform t) {
		target = t;
		_FXPro.DOFParams.Target = t;
		_Offset = _SavedOffset;
		_LookOffset = _SavedLookOffset;
		_Transform.position = target.position + _Offset;
	}
	
	public void ToggleLensEffect() {
		// Stopping by name first means a second call restarts the fade from full intensity.
		StopCoroutine("LensEffectCoroutine");
		StartCoroutine("LensEffectCoroutine");
	}
	
	IEnumerator LensEffectCoroutine() {
		float i = 1;
		_FXPro.SetLensDirtIntensity(i);
		while(_FXPro.LensDirtIntensity > 0.01f) {
			// Eases toward 0.01 by a fixed fraction per physics step; with fixedDeltaTime 0.02 the
			// first step gives 1 + (0.01 - 1) * 0.02 = 0.9802.
			i = Mathf.Lerp(i, 0.01f, Time.fixedDeltaTime);
			_FXPro.SetLensDirtIntensity(i);
			yield return new WaitForFixedUpdate();
		}		
	}
	
	void LateUpdate () {
		if(!target) return;
		
		if(_OffsetA) {
			_OffsetA = false;
			_Offset = _Offsets[0];
			_LookOffset = _LookOffsets[0];
		}
		if(_OffsetB) {
			_OffsetB = false;
			_Offset = _Offsets[1];
			_LookOffset = _LookOffsets[1];
		}
		if(_OffsetC) {
			_OffsetC = false;
			_Offset = _Offsets[2];
			_LookOffset = _LookOffsets[2];
		}
		
		Vector3 pos = target.position + _Offset;
		_Transform.position = pos;
		
		if(!float.IsNaN(target.position.x)) {
			if(!float.IsNaN(target.position.y)) {
				if(!float.IsNaN(target.position.z)) {
					Quaternion lookRot = Quaternion.LookRotation(target.position + _LookOffset - _Transform.position);
					Vector3 eulerAngles = lookRot.eulerAngles;
					_Transform.rotation = Quaternion.Euler(eulerAngles);
				}
			}
		}
	}
}
