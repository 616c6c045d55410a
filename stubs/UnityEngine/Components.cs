// Stand-in for Unity's built-in components: physics (Rigidbody, Collider, PhysicMaterial), audio,
// Animation, ParticleSystem, Renderer and Material, Camera. Collisions are axis-aligned boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			float step = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
			velocity += force * (mode == ForceMode.Force || mode == ForceMode.Impulse ? step / mass : step);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		public Rigidbody attachedRigidbody
		{
			get
			{
				for(Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if(rb != null) return rb;
				}
				return null;
			}
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position;
			Vector3 s = (size + other.size) / 2f;
			return System.MathF.Abs(d.x) < s.x && System.MathF.Abs(d.y) < s.y && System.MathF.Abs(d.z) < s.z;
		}
	}

	public class PhysicMaterial : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float time;
		public float length;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> _States = new Dictionary<string, AnimationState>();
		private string _Default;

		public void AddClip(AnimationClip clip, string newName)
		{
			_States[newName] = new AnimationState { length = clip.length };
			_Default ??= newName;
		}

		/// <summary>
		/// An unknown name throws KeyNotFoundException here, in the indexer, Play and IsPlaying.
		/// Unity's indexer gives null and its Play returns false.
		/// </summary>
		public AnimationState this[string name] => _States[name];
		public bool Play() => Play(_Default);
		public bool Play(string animation) => _States[animation].playing = true;
		public bool IsPlaying(string name) => _States[name].playing;

		/// <summary>Stops every clip and rewinds it.</summary>
		public void Stop()
		{
			foreach(AnimationState s in _States.Values)
			{
				s.playing = false;
				s.time = 0f;
			}
		}

		/// <summary>Moves playing clips on; one that runs off either end stops there.</summary>
		internal void Advance(float deltaTime)
		{
			foreach(AnimationState s in _States.Values.Where(s => s.playing))
			{
				s.time += s.speed * deltaTime;
				if(s.time < 0f || s.time > s.length)
				{
					s.time = Mathf.Clamp(s.time, 0f, s.length);
					s.playing = false;
				}
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		/// <summary>
		/// Clear does nothing here; Unity's removes the live particles.
		/// </summary>
		public void Clear() { }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Vector2> _Offsets = new Dictionary<string, Vector2>();
		private readonly Dictionary<string, Vector2> _Scales = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 value) => _Offsets[name] = value;
		public void SetTextureScale(string name, Vector2 value) => _Scales[name] = value;
		public Vector2 GetTextureOffset(string name) => _Offsets.GetValueOrDefault(name);
		public Vector2 GetTextureScale(string name) => _Scales.TryGetValue(name, out Vector2 v) ? v : new Vector2(1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}
}
