/*
 * Switches a particle system and its collider together. Each is on for _OnTime seconds, then off
 * for _OffTime seconds, repeating.
 */
using UnityEngine;

public class ToggleOnOff : MonoBehaviour
{
    public ParticleSystem _ParticleSystem;

    public float _OnTime;
	public float _OffTime;
	private float _Timer;
	private bool _IsOn = true;

    void Start()
    {
        _Timer    = _OnTime;
		_IsOn = true;
    }

    // Update is called once per frame
    void Update()
    {
        _Timer -= Time.deltaTime;
		if(_Timer <= 0)
		{
			if(_IsOn)
			{
				_Timer    = _OffTime;
				_IsOn     = false;
				_ParticleSystem.Stop();
                // Expects a Collider on the particle system's own GameObject, so hits only count
                // while particles play.
                _ParticleSystem.GetComponent<Collider>().enabled = false;
            }
			else
			{
			   _Timer    = _OnTime;
			   _IsOn   = true;
			   _ParticleSystem.Play();
                _ParticleSystem.GetComponent<Collider>().enabled = true;
            }
        }
    }
}
