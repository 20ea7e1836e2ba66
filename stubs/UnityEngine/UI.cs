// Engine stand-in: the few UnityEngine.UI types the scripts name, as holders that draw nothing.
using System;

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

namespace UnityEditor
{
	public static class EditorApplication { public static bool isPlaying { get { return false; } } }
}
