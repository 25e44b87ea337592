// Stand-in for the Unity engine (not rebuilt): UnityEvents, the event system's pointer data and the
// UI components the scripts call. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
	}

	public class UnityEvent<T0, T1>
	{
		readonly List<UnityAction<T0, T1>> calls = new List<UnityAction<T0, T1>>();
		public void AddListener(UnityAction<T0, T1> call) { calls.Add(call); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (var c in calls.ToArray()) c(arg0, arg1); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void Start() { }
	}

	public class PointerEventData
	{
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 delta { get; set; }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Button : UIBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public bool interactable { get; set; } = true;
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && interactable) onClick.Invoke();
		}
	}

	/// <summary>Scrolls its content under the viewport; normalizedPosition runs 0..1 on each axis.</summary>
	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public RectTransform viewport;
		public bool horizontal = true;
		public bool vertical = true;
		public Vector2 normalizedPosition { get; set; }

		public virtual void OnBeginDrag(PointerEventData eventData) { }

		/// <summary>
		/// A drag here only shifts normalizedPosition by the pointer delta over the overflow and
		/// clamps it to 0..1 (delta.x 50 with content 100 wider than the viewport lowers x by 0.5),
		/// while Unity's ScrollRect moves the content itself, with elasticity and inertia.
		/// </summary>
		public virtual void OnDrag(PointerEventData eventData)
		{
			var range = content.sizeDelta - viewport.sizeDelta;
			var p = normalizedPosition;
			if (horizontal && range.x > 0) p.x = Mathf.Clamp01(p.x - eventData.delta.x / range.x);
			if (vertical && range.y > 0) p.y = Mathf.Clamp01(p.y - eventData.delta.y / range.y);
			normalizedPosition = p;
		}

		public virtual void OnEndDrag(PointerEventData eventData) { }
	}
}
