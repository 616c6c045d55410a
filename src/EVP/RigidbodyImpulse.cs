/*
 * Gives the attached Rigidbody an instant velocity change along a set direction each time the key
 * is pressed.
 */
using UnityEngine;
namespace EVP
{
	[RequireComponent(typeof(Rigidbody))]
	public class RigidbodyImpulse : MonoBehaviour
	{
		private Rigidbody m_rigidbody;

		public float velocity = 6.0F;
		public Vector3 direction = Vector3.up;
		public KeyCode key = KeyCode.E;

		void OnEnable () 
		{
			m_rigidbody = GetComponent<Rigidbody>();
		}

		void Update () 
		{
			if ( Input.GetKeyDown(key) )
			{
				// Normalizing makes velocity the exact speed added whatever the direction's
				// length.
				m_rigidbody.AddForce( direction.normalized * velocity, ForceMode.VelocityChange );
			}
		}
	}
}
