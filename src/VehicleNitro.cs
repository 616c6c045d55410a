/*
 * Pushes the Rigidbody forward in its own space while its speed is under maxVelocity. In Impulse
 * mode each key press adds one velocity change. In Acceleration mode the key pushes every physics
 * step while held.
 */
using UnityEngine;

public class VehicleNitro : MonoBehaviour
{
	public enum Mode
	{
		Acceleration, Impulse
	}
	public Mode mode;
	
	private Rigidbody m_rigidbody;

	public float value = 10.0F;
	public float maxVelocity = 50;
	public KeyCode key = KeyCode.N;
	
	void OnEnable () 
	{
		m_rigidbody = GetComponent<Rigidbody>();
	}
	
	void Update () 
	{
		if ( mode == Mode.Impulse && Input.GetKeyDown(key) )
		{
			if ( m_rigidbody.velocity.magnitude < maxVelocity )
			m_rigidbody.AddRelativeForce( Vector3.forward * value, ForceMode.VelocityChange );
		}
		
	}
	
	void FixedUpdate () 
	{
		if ( mode == Mode.Acceleration && Input.GetKey(key) )
		{
			if ( m_rigidbody.velocity.magnitude < maxVelocity )
			m_rigidbody.AddRelativeForce( Vector3.forward * value, ForceMode.Acceleration );
		}
	}
}
