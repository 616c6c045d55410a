/*
 * Drives a player vehicle. Other code sets _SteerValue and _CanControl. Update smooths that
 * steering, tilts the model and body, sets engine sound, lays skid marks and runs the burn and
 * shield timers. FixedUpdate pushes the Rigidbody by _MovePosition, whose z eases toward the
 * smoothed steer. Slow, Burn, Shield and ChangeHP apply effects. HP reaching zero calls Crash,
 * which spawns a wreck, tells the menu and destroys this object. After that, each effect method
 * returns at once.
 */
using System.Collections.Generic;
using UnityEngine;

// Takes input and moves the player, with its parameters

public class VehicleController : MonoBehaviour
{
	public static VehicleController Instance;
	public Transform _Transform;
	private Transform _Child;

	private Rigidbody _Rigidbody;

	public float _Speed = 10;
	public float _TurnSpeed = 5;
	public Vector3 _MovePosition = new Vector3(0, 0, 0);

	public float _SteerValue;
	private float _ActualSteerValue;

	private float _SlowTimer;
	private float _BurnTimer;
	private float _ShieldTimer;

	public float _HP;
	public float _HPMax;
	private bool _IsCrashed;

	public Transform _DestroyedVersion;
	public Transform _DestroyedVersionTransform;
	public ParticleSystem _Flames;
	public GameObject _Shield;

	public Transform[] _Wheels;

	public GameObject _SkidMarkPrefab;
	private List<GameObject> _SkidMarks;
	public Transform[] _SkidMarkPoints;
	private float _SkidMarkTimer;

	public bool _CanControl;

	private AudioSource _EngineAudioSource;
	public float _PitchMod = 100;

	public Transform _CarBody;
	public float _MaxCarBodyRot = 5;

	public int _Cost;

	void Awake()
    {
		Instance = this;
		_Transform = this.transform;
		// The first child is the model that Update yaws and that Crash uses to place the wreck.
		_Child = transform.GetChild(0);
		_Rigidbody = GetComponent<Rigidbody>();

		_Flames.Stop();

		_SkidMarks = new List<GameObject>();

		_EngineAudioSource = GetComponent<AudioSource>();
	}

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
		if(_IsCrashed || !_CanControl)
		{
			return;
		}

		float rotSpeed = _TurnSpeed;
		// Turning scales with speed, e.g. 50 units/s gives a factor of 0.5, with a floor of 0.1
		// and a cap of 1.
		rotSpeed *= Mathf.Clamp(_Rigidbody.velocity.magnitude / 100, 0.1f, 1);
		rotSpeed *= Time.deltaTime;

		// Pitch
		float desiredPitch = Mathf.Clamp(_Rigidbody.velocity.x / _PitchMod, 0.3f, 3);
		_EngineAudioSource.pitch = Mathf.Lerp(_EngineAudioSource.pitch, desiredPitch, Time.deltaTime);

		if(MenuManager.Instance._PausedScreen.activeSelf)
		{
			_EngineAudioSource.volume = 0;
		}
		else
		{
			_EngineAudioSource.volume = 0.3f;
		}

		if(_SlowTimer > 0)
		{
			rotSpeed *= 0.5f;
		}

		// Positive steering yaws the model toward -45 degrees and negative toward +45. Both turn
		// at half the rate used when straightening back to 0.
		if(_SteerValue > 0)
		{
			Quaternion rotation = _Child.localRotation;
			rotation        = Quaternion.Slerp(rotation, Quaternion.Euler(0, -45, 0), rotSpeed * 0.5f);
			_Child.localRotation = rotation;
		}
		else if(_SteerValue < 0)
		{
			Quaternion rotation = _Child.localRotation;
			rotation        = Quaternion.Slerp(rotation, Quaternion.Euler(0, 45, 0), rotSpeed * 0.5f);
			_Child.localRotation = rotation;
		}
		else if(_SteerValue == 0)
		{
			Quaternion rotation = _Child.localRotation;
			rotation        = Quaternion.Slerp(rotation, Quaternion.Euler(0, 0, 0), rotSpeed);
			_Child.localRotation = rotation;
		}

		Vector3 eularAngles = _CarBody.localRotation.eulerAngles;
		float angle = eularAngles.z;
		// LerpAngle handles the wrap past 360. Full steer of 1 leans the body toward 5 degrees by
		// default.
		angle = Mathf.LerpAngle(angle, _SteerValue * _MaxCarBodyRot, rotSpeed * 5);
		eularAngles.z = angle;
		_CarBody.localRotation = Quaternion.Euler(eularAngles);

		// This smoothed value, not _SteerValue, is what FixedUpdate turns into sideways force.
		_ActualSteerValue = Mathf.Lerp(_ActualSteerValue, _SteerValue, rotSpeed);

		// Burn Timer
		if(_BurnTimer > 0)
		{
			// The timer runs at half speed while unshielded damage is 0.25 HP per second. Burn(4)
			// lasts 8 seconds and costs 2 HP.
			_BurnTimer -= Time.deltaTime * 0.5f;
			ChangeHP(-Time.deltaTime * 0.25f);

			// End burn
			if(_BurnTimer <= 0)
			{
				_Flames.Stop();
				_Flames.GetComponent<AudioSource>().Stop();
			}
		}
		
		// Shield Timer
		if(_ShieldTimer > 0)
		{
			_ShieldTimer -= Time.deltaTime;
			
			// End shield
			if(_ShieldTimer <= 0)
			{
				_Shield.SetActive(false);
			}
		}

		// Skids while moving one way and steering the other; any other state releases the current
		// marks.
		if(_MovePosition.z > 0.5f && _SteerValue < 0)
		{
			AddSkidMark();
		}
		else if(_MovePosition.z < -0.5f && _SteerValue > 0)
		{
			AddSkidMark();
		}
		else
		{
			RemoveSkidMarks();
		}
		// The 0.5 second timer throttles both adding and releasing, so new marks spawn at most
		// twice a second.
		if(_SkidMarkTimer > 0)
		{
			_SkidMarkTimer -= Time.deltaTime;
		}

		// Animate wheels
		foreach(Transform wheel in _Wheels)
		{
			wheel.Rotate(_Rigidbody.velocity.magnitude * Time.deltaTime * 10, 0, 0);
		}
	}

	private void AddSkidMark()
	{
		if(_SkidMarkTimer > 0)
		{
			return;
		}

		MenuManager.Instance.PlaySkidSound();

		foreach(Transform point in _SkidMarkPoints)
		{
			GameObject skidMark = (GameObject) Instantiate(_SkidMarkPrefab, point.position, Quaternion.identity);
			// Parented to its point, so the mark moves with the vehicle until released.
			skidMark.transform.parent = point;
			_SkidMarks.Add(skidMark);
		}
		_SkidMarkTimer = 0.5f;
	}
	private void RemoveSkidMarks()
	{
		if(_SkidMarkTimer > 0)
		{
			return;
		}

		for(int i = 0; i < _SkidMarks.Count; i++)
		{
			GameObject skidMark = _SkidMarks[i];
			// Unparenting leaves the mark where it lies until it is destroyed two seconds later.
			skidMark.transform.parent = null;
			Destroy(skidMark, 2.0f);
		}
		_SkidMarks.Clear();
	}

    void FixedUpdate()
    {
		if(_IsCrashed)
		{
			return;
		}

		float fixedDeltaTime = Time.fixedDeltaTime;


		if(_SlowTimer > 0)
		{
			_SlowTimer -= Time.fixedDeltaTime;
			_SlowTimer = Mathf.Clamp(_SlowTimer, 0, float.MaxValue);
			// While slowed, both the steer easing and the applied force use half a step.
			fixedDeltaTime *= 0.5f;
		}

		_MovePosition.z = Mathf.Lerp(_MovePosition.z, _ActualSteerValue, _TurnSpeed * fixedDeltaTime);

		_Rigidbody.AddForce(_MovePosition * _Speed * fixedDeltaTime, ForceMode.Acceleration);
    }

	public void Slow(float amount, float knockBack)
	{
		if(_IsCrashed)
		{
			return;
		}

		_SlowTimer = amount;
		// Stops all motion at once. For amount seconds, turning rate and force are halved.
		_Rigidbody.velocity = Vector3.zero;
	}

	public void Burn(float amount)
	{
		if(_IsCrashed)
		{
			return;
		}

		_BurnTimer = amount;
		_Flames.Play();
		_Flames.GetComponent<AudioSource>().Play();
		// Each burn spawns a water pickup; its trigger calls StopBurn.
		LevelController.Instance.SpawnWaterPickup();
	}
	public void StopBurn()
	{
		if(_IsCrashed)
		{
			return;
		}

		_BurnTimer = 0;
		_Flames.Stop();
		_Flames.GetComponent<AudioSource>().Stop();
	}
	public void Shield(float amount)
	{
		if(_IsCrashed)
		{
			return;
		}

		_ShieldTimer = amount;
		_Shield.SetActive(true);
	}

	public void ChangeHP(float amount)
	{
		if(_IsCrashed)
		{
			return;
		}

		// Has protection
		if(_ShieldTimer > 0)
		{
			// While shielded, negative amounts become 0, so damage is ignored and only healing
			// applies.
			amount = Mathf.Clamp(amount, 0, 99);
		}
		else if(amount < 0)
		{
			CameraController.Instance.ToggleLensEffect();
		}

		if(_HP > 0)
		{
			// HP changes only while above zero. E.g. 1 HP minus 3 clamps to 0 and calls Crash.
			_HP = Mathf.Clamp(_HP + amount, 0, _HPMax);
		}

		if(_HP == 0)
		{
			Crash();
		}
	}

	public void Crash()
	{
		if(_IsCrashed)
		{
			return;
		}

		// Set first so every effect method and a repeated Crash do nothing once the wreck exists.
		_IsCrashed = true;
		Transform destroyedVersion = (Transform) Instantiate(_DestroyedVersion, _Child.position, _Child.rotation);
		_DestroyedVersionTransform = destroyedVersion.GetChild(0);

		MenuManager.Instance.Crashed();

		Destroy(this.gameObject);
	}
}
