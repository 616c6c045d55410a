// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): written from the game's calls; engine messages come from Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string _Name;
		internal bool _Destroyed;

		public virtual string name { get => _Name; set => _Name = value; }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o._Destroyed;
		public static bool operator ==(Object a, Object b) => a ? b && ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _Components = new List<Component>();
		internal bool _Active = true;
		internal bool _Prefab;
		/// <summary>
		/// Any string is accepted as a tag and searched for as is; Unity throws when a tag that is
		/// not defined in its tag list is set or searched for.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public bool activeSelf => _Active;
		public bool activeInHierarchy => _Active && !_Destroyed && (transform.parent == null ? !_Prefab : transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if(_Active != value) Engine.ChangeActive(this, () => _Active = value);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			foreach(RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
			{
				if(!_Components.Any(c => r.type.IsInstanceOfType(c))) Add((Component)Activator.CreateInstance(r.type));
			}
			return (T)Add(new T());
		}

		private Component Add(Component c)
		{
			c.gameObject = this;
			_Components.Add(c);
			if(c is MonoBehaviour mb && activeInHierarchy && !Engine.Loading) Engine.Wake(mb);
			return c;
		}

		public T GetComponent<T>() => _Components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			foreach(GameObject go in Engine.Tree(this, true)) found.AddRange(go._Components.OfType<T>());
			return found.ToArray();
		}

		public void SendMessage(string methodName)
		{
			foreach(MonoBehaviour mb in _Components.OfType<MonoBehaviour>().ToArray()) Engine.Send(mb, methodName);
		}

		public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Scene().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field, so changing it runs no OnEnable or OnDisable here, while Unity's enabled
		/// property sends those messages to a MonoBehaviour.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _Awoken, _Live, _Started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null);
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach(Coroutine c in Engine.Routines.Where(c => c.Owner == this && c.Name == methodName)) c.Done = true;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		private Transform _Parent;
		internal readonly List<Transform> _Children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get => _Parent == null ? localPosition : _Parent.position + _Parent.rotation * localPosition;
			set => localPosition = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * (value - _Parent.position);
		}

		public Quaternion rotation
		{
			get => _Parent == null ? localRotation : _Parent.rotation * localRotation;
			set => localRotation = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Transform parent
		{
			get => _Parent;
			set => Engine.ChangeActive(gameObject, () => SetParent(value));
		}

		internal void SetParent(Transform value)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			_Parent?._Children.Remove(this);
			_Parent = value;
			value?._Children.Add(this);
			position = p;
			rotation = r;
		}

		public Transform root => _Parent == null ? this : _Parent.root;
		public int childCount => _Children.Count;
		public Transform GetChild(int index) => _Children[index];
		/// <summary>
		/// Matches only the name of a direct child; Unity's Find also takes a slash-separated path
		/// to reach deeper descendants.
		/// </summary>
		public Transform Find(string name) => _Children.FirstOrDefault(c => c.name == name);
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 forward => rotation * Vector3.forward;
	}

	public class RectTransform : Transform { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.VR { internal static class Marker { } }
namespace UnityEngine.SocialPlatforms { internal static class Marker { } }
