// Stand-in for the Unity player loop: scenes, engine messages, coroutines, instantiation and
// destruction, run one frame at a time by the start (example/) or a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Unscaled length of one frame.</summary>
		public const float FrameTime = 0.02f;
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		public static readonly Dictionary<string, GameObject> Resources = new Dictionary<string, GameObject>();
		public static int FrameCount;
		internal static bool Loading;
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Coroutine> Routines = new List<Coroutine>();
		private static readonly List<MonoBehaviour> _Behaviours = new List<MonoBehaviour>();
		private static readonly List<(Object obj, float time)> _Destroys = new List<(Object, float)>();
		private static List<Action> _NextFrame = new List<Action>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> _Methods = new Dictionary<(Type, string, int), MethodInfo>();
		private static readonly HashSet<(Collider, Collider)> _Touching = new HashSet<(Collider, Collider)>();
		private static float _FixedTime;
		private static int _Phase = -1;
		internal static AsyncOperation _SceneLoad;

		/// <summary>A GameObject kept out of the scene, for Instantiate and Resources.</summary>
		public static GameObject Prefab(string name) => new GameObject(name) { _Prefab = true };

		/// <summary>Replaces the scene's objects with the scene registered under index.</summary>
		public static void LoadScene(int index)
		{
			foreach(GameObject go in Objects.ToArray())
			{
				if(go.transform.parent == null && !go._Prefab) DestroyNow(go);
			}
			Objects.Clear();
			_Behaviours.Clear();
			Routines.Clear();
			_Destroys.Clear();
			_NextFrame.Clear();
			_Touching.Clear();
			_SceneLoad = null;
			Loading = true;
			Scenes[index]();
			Loading = false;
			foreach(GameObject go in Objects.ToArray()) Enable(go);
		}

		/// <summary>Runs one frame of FrameTime unscaled seconds.</summary>
		public static void Frame()
		{
			FrameCount++;
			// Unlike Unity's background loading, progress here rises 0.25 a frame up to 0.9 (0.25,
			// 0.5, 0.75, 0.9). The next frame then loads the whole scene at once.
			if(_SceneLoad != null)
			{
				if(_SceneLoad.progress < 0.9f) _SceneLoad.progress = Mathf.Min(0.9f, _SceneLoad.progress + 0.25f);
				else
				{
					AsyncOperation op = _SceneLoad;
					_SceneLoad = null;
					LoadScene(op._Scene);
					op.progress = 1f;
					op.isDone = true;
				}
			}
			List<Action> actions = _NextFrame;
			_NextFrame = new List<Action>();
			actions.ForEach(a => a());
			// deltaTime is always 0.02 times timeScale, not measured time as in Unity.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			_FixedTime += Time.deltaTime;
			RunStarts();
			while(_FixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				_FixedTime -= Time.fixedDeltaTime;
				SendAll("FixedUpdate");
				StepPhysics();
				Resume(0);
			}
			RunStarts();
			SendAll("Update");
			Resume(1);
			foreach(Animation a in Scene().SelectMany(g => g._Components.OfType<Animation>()).ToArray()) a.Advance(Time.deltaTime);
			SendAll("LateUpdate");
			Resume(2);
			foreach(var d in _Destroys.Where(d => d.time <= Time.time).ToArray())
			{
				_Destroys.Remove(d);
				if(d.obj is GameObject go) DestroyNow(go);
				else if(d.obj is Component c && c) { c.gameObject._Components.Remove(c); c._Destroyed = true; }
			}
			Input.EndFrame();
		}

		/// <summary>Runs frames for seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			// Seconds are rounded to whole frames, so Run(0.5) runs 25 frames.
			for(int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--) Frame();
		}

		internal static void Later(Action action) => _NextFrame.Add(action);

		internal static IEnumerable<GameObject> Scene() => Objects.Where(g => g.activeInHierarchy);

		internal static List<GameObject> Tree(GameObject root, bool activeOnly)
		{
			List<GameObject> list = new List<GameObject>();
			if(activeOnly && !root._Active) return list;
			list.Add(root);
			foreach(Transform child in root.transform._Children.ToArray()) list.AddRange(Tree(child.gameObject, activeOnly));
			return list;
		}

		/// <summary>Applies a change and sends OnEnable or OnDisable where it turned an object on or off.</summary>
		internal static void ChangeActive(GameObject root, Action change)
		{
			List<GameObject> tree = Tree(root, false);
			bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
			change();
			for(int i = 0; i < tree.Count; i++)
			{
				if(tree[i].activeInHierarchy == before[i]) continue;
				if(before[i]) Disable(tree[i]);
				else Enable(tree[i]);
			}
		}

		internal static void Enable(GameObject go)
		{
			foreach(MonoBehaviour mb in go._Components.OfType<MonoBehaviour>().ToArray())
			{
				// Unlike Unity, no Awake or OnEnable runs while a scene builder is still running.
				// All objects are woken after it returns.
				if(Loading || !go.activeInHierarchy) return;
				Wake(mb);
			}
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if(!mb._Awoken)
			{
				mb._Awoken = true;
				_Behaviours.Add(mb);
				Send(mb, "Awake");
			}
			if(mb.enabled && !mb._Live && mb.gameObject.activeInHierarchy)
			{
				mb._Live = true;
				Send(mb, "OnEnable");
			}
		}

		private static void Disable(GameObject go)
		{
			foreach(MonoBehaviour mb in go._Components.OfType<MonoBehaviour>().Where(m => m._Live).ToArray())
			{
				mb._Live = false;
				Send(mb, "OnDisable");
			}
		}

		internal static MethodInfo Method(Type type, string name, int args)
		{
			if(!_Methods.TryGetValue((type, name, args), out MethodInfo m))
			{
				for(Type t = type; m == null && t != null; t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
				}
				_Methods[(type, name, args)] = m;
			}
			return m;
		}

		/// <summary>Calls the message on the behaviour if it has it; an IEnumerator result runs as a coroutine.</summary>
		internal static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			MethodInfo m = Method(mb.GetType(), message, args.Length);
			if(m == null) return;
			object result;
			try { result = m.Invoke(mb, args); }
			catch(TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if(result is IEnumerator routine) StartCoroutine(mb, routine, null);
		}

		private static bool Running(MonoBehaviour mb) => mb && mb.enabled && mb.gameObject.activeInHierarchy;

		private static void RunStarts()
		{
			foreach(MonoBehaviour mb in _Behaviours.Where(m => !m._Started && Running(m)).ToArray())
			{
				mb._Started = true;
				Send(mb, "Start");
			}
		}

		private static void SendAll(string message)
		{
			_Behaviours.RemoveAll(m => !m);
			foreach(MonoBehaviour mb in _Behaviours.Where(m => m._Started).ToArray())
			{
				if(Running(mb)) Send(mb, message);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { Owner = owner, Routine = routine, Name = name };
			Step(c);
			if(!c.Done) Routines.Add(c);
			return c;
		}

		private static void Step(Coroutine c)
		{
			if(!c.Routine.MoveNext())
			{
				c.Done = true;
				return;
			}
			c.Frame = FrameCount;
			c.Phase = _Phase;
			if(c.Routine.Current is WaitForSeconds w) c.Until = Time.time + w.seconds;
		}

		/// <summary>
		/// Resumes the coroutines that wait for phase 0 (fixed step), 1 (after Update: null, seconds,
		/// loading) or 2 (end of frame); one that yielded in this frame waits for the next unless its
		/// phase is still ahead.
		/// </summary>
		private static void Resume(int phase)
		{
			Routines.RemoveAll(c => c.Done || !c.Owner || !c.Owner.gameObject.activeInHierarchy);
			foreach(Coroutine c in Routines.ToArray())
			{
				object wait = c.Routine.Current;
				int wanted = wait is WaitForFixedUpdate ? 0 : wait is WaitForEndOfFrame ? 2 : 1;
				if(c.Done || wanted != phase || (c.Frame == FrameCount && (phase == 1 || c.Phase == phase))) continue;
				if(wait is WaitForSeconds && Time.time < c.Until - 1e-4f) continue;
				if(wait is AsyncOperation op && !op.isDone) continue;
				_Phase = phase;
				Step(c);
				_Phase = -1;
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if(obj) _Destroys.Add((obj, Time.time + t));
		}

		private static void DestroyNow(GameObject go)
		{
			if(!go) return;
			if(go.activeInHierarchy) ChangeActive(go, () => go._Active = false);
			go.transform.SetParent(null);
			foreach(GameObject g in Tree(go, false))
			{
				g._Destroyed = true;
				g._Components.ForEach(c => c._Destroyed = true);
				Objects.Remove(g);
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			// The copy's local position and rotation take the source's world values.
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			foreach(var pair in map)
			{
				if(pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			}
			foreach(GameObject go in Tree(copy, false)) Enable(go);
			return map[original];
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, _Active = source._Active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach(Component c in source._Components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go._Components.Add(copy);
				map[c] = copy;
			}
			foreach(Transform child in source.transform._Children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies every field, pointing references inside the copied tree at the copies.</summary>
		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for(Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if(t == typeof(MonoBehaviour)) continue;
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, Map(f.GetValue(from), map));
				}
			}
		}

		private static object Map(object value, Dictionary<Object, Object> map)
		{
			if(value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if(value is Array array)
			{
				Array copy = (Array)array.Clone();
				for(int i = 0; i < copy.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			if(value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach(object item in list) copy.Add(Map(item, map));
				return copy;
			}
			return value;
		}

		/// <summary>Moves the rigidbodies one fixed step, then sends the trigger messages.</summary>
		private static void StepPhysics()
		{
			List<Collider> colliders = Scene().SelectMany(g => g._Components.OfType<Collider>()).Where(c => c.enabled).ToList();
			foreach(Rigidbody rb in Scene().SelectMany(g => g._Components.OfType<Rigidbody>()).ToArray())
			{
				rb.velocity *= Mathf.Max(0f, 1f - rb.drag * Time.fixedDeltaTime);
				rb.transform.position += rb.velocity * Time.fixedDeltaTime;
			}
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; i++)
			{
				for(int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					// Only pairs in which at least one collider is a trigger are checked. Solid
					// colliders never block each other or get OnCollision messages, unlike in
					// Unity.
					if((a.isTrigger || b.isTrigger) && (ra || rb) && ra != rb && a.Overlaps(b)) touching.Add((a, b));
				}
			}
			foreach((Collider a, Collider b) in touching)
			{
				string message = _Touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				foreach(MonoBehaviour mb in a.gameObject._Components.OfType<MonoBehaviour>().Where(Running).ToArray()) Send(mb, message, b);
				foreach(MonoBehaviour mb in b.gameObject._Components.OfType<MonoBehaviour>().Where(Running).ToArray()) Send(mb, message, a);
			}
			// A pair that stops overlapping is just dropped; no OnTriggerExit is sent, unlike in
			// Unity.
			_Touching.Clear();
			_Touching.UnionWith(touching);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour Owner;
		internal IEnumerator Routine;
		internal string Name;
		internal bool Done;
		internal int Frame, Phase;
		internal float Until;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal int _Scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}
