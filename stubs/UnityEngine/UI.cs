// Engine stand-in: the few UnityEngine.UI types the scripts name, as holders that draw nothing; the uGUI event
// system that turns a touch on a Button (or an EventTrigger) into its callbacks.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public Material material { get; set; }
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public bool supportRichText { get; set; }
		public float preferredWidth { get { return text.Length * fontSize; } }
		public float preferredHeight { get { return fontSize; } }
	}
	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}
	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; }
	}
	public class Selectable : Behaviour { public bool interactable { get; set; } = true; }
	public class Button : Selectable
	{
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
	}
	public class CanvasScaler : Behaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
		public ScaleMode uiScaleMode { get; set; }
		public ScreenMatchMode screenMatchMode { get; set; }
		public Vector2 referenceResolution { get; set; }
		public float matchWidthOrHeight { get; set; }
		public float scaleFactor { get; set; } = 1f;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public class UnityEvent
	{
		event UnityAction m_Calls;
		public void AddListener(UnityAction call) { m_Calls += call; }
		public void RemoveListener(UnityAction call) { m_Calls -= call; }
		public void RemoveAllListeners() { m_Calls = null; }
		public void Invoke() { if (m_Calls != null) m_Calls(); }
	}
}

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType { PointerDown = 2, PointerUp = 3 }

	/// <summary>Calls its entries' callbacks when a touch goes down on its object or up from it.</summary>
	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : UnityEngine.Events.UnityEvent { }
		public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
		public List<Entry> triggers { get; set; } = new List<Entry>();
	}

	/// <summary>
	/// A scene's event system: a touch going down picks the Button or EventTrigger under it (an enabled canvas's
	/// element, its RectTransform's rect around its position from the canvas's centre, which is the screen's centre)
	/// and sends PointerDown; going up sends PointerUp to the same object, and a Button still under the touch
	/// raises its onClick.
	/// </summary>
	public class EventSystem : MonoBehaviour
	{
		GameObject m_Pressed;

		void Update()
		{
			if (Input.GetMouseButtonDown(0)) Send(m_Pressed = Hit(Input.mousePosition), EventTriggerType.PointerDown);
			if (!Input.GetMouseButtonUp(0) || m_Pressed == null) return;
			GameObject pressed = m_Pressed;
			m_Pressed = null;
			Send(pressed, EventTriggerType.PointerUp);
			UI.Button button = pressed.GetComponent<UI.Button>();
			if (button != null && button.interactable && Hit(Input.mousePosition) == pressed) button.onClick.Invoke();
		}

		static void Send(GameObject go, EventTriggerType type)
		{
			EventTrigger trigger = go != null ? go.GetComponent<EventTrigger>() : null;
			if (trigger != null) foreach (EventTrigger.Entry e in trigger.triggers) if (e.eventID == type) e.callback.Invoke();
		}

		static GameObject Hit(Vector2 point)
		{
			foreach (RectTransform t in FindObjectsOfType<RectTransform>())
			{
				Canvas canvas = t.GetComponentInParent<Canvas>();
				if (canvas == null || !canvas.enabled || t.GetComponent<UI.Button>() == null && t.GetComponent<EventTrigger>() == null) continue;
				Vector3 p = t.position - canvas.transform.position;
				Rect r = t.rect;
				if (new Rect(Screen.width * 0.5f + p.x + r.x, Screen.height * 0.5f + p.y + r.y, r.width, r.height).Contains(point)) return t.gameObject;
			}
			return null;
		}
	}
}

namespace UnityEditor
{
	public static class EditorApplication { public static bool isPlaying { get { return false; } } }
}
