// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): state only,
// nothing is drawn; the start prints what the screen holds.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> _Listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => _Listeners.Add(call);
		public void Invoke() => _Listeners.ForEach(l => l());
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public int fontSize = 14;
	}

	public class CanvasRenderer : Component
	{
		private float _Alpha = 1f;
		public void SetAlpha(float alpha) => _Alpha = alpha;
		public float GetAlpha() => _Alpha;
	}

	[RequireComponent(typeof(CanvasRenderer))]
	public class Image : Behaviour
	{
		public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();

		/// <summary>Sets the target alpha at once.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
	}

	public class Slider : Behaviour
	{
		public float minValue;
		public float maxValue = 1f;
		private float _Value;
		/// <summary>
		/// Only clamps and stores here; Unity's Slider also raises onValueChanged when a set
		/// changes the value.
		/// </summary>
		public float value { get => _Value; set => _Value = Mathf.Clamp(value, minValue, maxValue); }
	}

	public class ScrollRect : Behaviour { }

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
		private void OnEnable() => current = this;
	}
}
