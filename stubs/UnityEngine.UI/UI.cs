// Stand-in for Unity's UI package (UnityEngine.UI) and UnityEngine.Events: texts, images and buttons hold what
// is set on them, and a Button's onClick is a working UnityEvent that the host's click invokes.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal readonly List<System.Delegate> _listeners = new List<System.Delegate>();
		public void RemoveAllListeners() { _listeners.Clear(); }
		/// <summary>
		/// Always 0 in this stub, whereas Unity counts the listeners set up in the Inspector.
		/// </summary>
		public int GetPersistentEventCount() { return 0; }
	}
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { _listeners.Add(call); }
		public void RemoveListener(UnityAction call) { _listeners.Remove(call); }
		public void Invoke()
		{
			foreach (UnityAction a in _listeners.ToArray())
			{
				try { a(); }
				catch (System.Exception e) { Debug.LogException(e); }
			}
		}
	}
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { _listeners.Remove(call); }
		public void Invoke(T0 arg)
		{
			foreach (UnityAction<T0> a in _listeners.ToArray())
			{
				try { a(arg); }
				catch (System.Exception e) { Debug.LogException(e); }
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : EventSystems.UIBehaviour
	{
		public Color color = Color.white;
		public Material material { get; set; }
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		/// <summary>
		/// Sets the alpha at once and into color, ignoring duration and ignoreTimeScale; Unity
		/// instead fades the CanvasRenderer's alpha over the duration and leaves color as it was.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color = new Color(color.r, color.g, color.b, alpha); }
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
		/// <summary>A line of fontSize for each 40 characters and each line break: a rough layout without fonts.</summary>
		public float preferredHeight
		{
			get
			{
				int lines = 1;
				foreach (string line in (text ?? "").Split('\n')) lines += line.Length / 40;
				lines += (text ?? "").Split('\n').Length - 1;
				return lines * fontSize * 1.2f;
			}
		}
		public float preferredWidth { get { return (text ?? "").Length * fontSize * 0.5f; } }
	}
	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public float fillAmount = 1f;
		public Type type;
		public bool preserveAspect;
		/// <summary>
		/// Does nothing in this stub; Unity resizes the RectTransform to the sprite's native size.
		/// </summary>
		public void SetNativeSize() { }
	}
	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}
	public class Selectable : EventSystems.UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
	}
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		ButtonClickedEvent _onClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return _onClick; } set { _onClick = value; } }
		/// <summary>Host: a tap on the button; refused when it is not interactable.</summary>
		public bool Click()
		{
			if (!interactable || !isActiveAndEnabled) return false;
			_onClick.Invoke();
			return true;
		}
	}
	public class Toggle : Selectable
	{
		public bool isOn;
	}
	public class ScrollRect : EventSystems.UIBehaviour
	{
		public RectTransform content;
		public bool horizontal = true;
		public bool vertical = true;
		public float horizontalNormalizedPosition { get; set; }
		public float verticalNormalizedPosition { get; set; } = 1f;
		public Vector2 normalizedPosition { get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); } set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; } }
	}
	public class Mask : EventSystems.UIBehaviour { }
	public abstract class LayoutGroup : EventSystems.UIBehaviour
	{
		public TextAnchor childAlignment;
	}
	public class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing;
	}
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize;
		public Vector2 spacing;
	}
	public class ContentSizeFitter : EventSystems.UIBehaviour { }
	public class LayoutElement : EventSystems.UIBehaviour
	{
		public float preferredHeight;
		public float preferredWidth;
	}
	public class CanvasScaler : EventSystems.UIBehaviour { }
}
