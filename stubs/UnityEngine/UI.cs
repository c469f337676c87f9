// Stand-in for Unity's UI components: plain state; rects are in screen pixels.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Canvas : Behaviour { }

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	/// <summary>A rect of sizeDelta pixels around its pivot, at its screen position.</summary>
	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			sizeDelta = axis == Axis.Vertical ? new Vector2(sizeDelta.x, size) : new Vector2(size, sizeDelta.y);
		}
	}

	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			Vector2 local;
			ScreenPointToLocalPointInRectangle(rect, screenPoint, null, out local);
			return rect.rect.Contains(local);
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// Ignores cam, rotation and scale and always returns true, whereas Unity projects the
			// point through the camera onto the rect's plane and returns false when it misses that
			// plane.
			Vector3 p = rect.position;
			localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender }

	public class Graphic : MonoBehaviour
	{
		Color graphicColor = Color.white;
		public bool raycastTarget = true;

		public virtual Color color { get { return graphicColor; } set { graphicColor = value; } }

		public RectTransform rectTransform { get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); } }
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }

		public void SetNativeSize()
		{
			if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.textureRect.width, sprite.textureRect.height);
		}
	}

	public class Text : Graphic
	{
		string value = "";

		public virtual string text { get { return value; } set { this.value = value; } }
		public int fontSize { get; set; } = 14;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;

		public bool IsActive() { return isActiveAndEnabled; }
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		bool on = true;

		public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

		/// <summary>A new value raises onValueChanged, as a player's tap does.</summary>
		public bool isOn
		{
			get { return on; }
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content { get; set; }
		public float verticalNormalizedPosition { get; set; }

		public virtual void Rebuild(CanvasUpdate executing) { }
	}

	public class Dropdown : Selectable
	{
		public List<string> options = new List<string>();
		public Text captionText { get; set; }
		public UnityEvent<int> onValueChanged { get; set; } = new UnityEvent<int>();
		int chosen;

		/// <summary>The option chosen, shown in the caption; a player's new choice raises onValueChanged.</summary>
		public int value
		{
			get { return chosen; }
			// Nothing clamps the value here, so an out-of-range index is stored and the caption
			// becomes empty, whereas Unity clamps it to the option indices.
			set { if (chosen == value) return; chosen = value; RefreshShownValue(); onValueChanged.Invoke(value); }
		}

		public void ClearOptions()
		{
			options.Clear();
			chosen = 0;
			RefreshShownValue();
		}

		public void AddOptions(List<string> newOptions)
		{
			options.AddRange(newOptions);
			RefreshShownValue();
		}

		void RefreshShownValue() { captionText.text = chosen < options.Count ? options[chosen] : ""; }
	}
}

namespace UnityEngine.EventSystems
{
	using System.Linq;
	using UnityEngine.UI;

	public class BaseEventData
	{
		public GameObject selectedObject { get; set; }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }
	}

	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
	public interface ISelectHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler { void OnDeselect(BaseEventData eventData); }

	/// <summary>Answers whether the pointer is over active UI, from the rects of the scene's graphics.</summary>
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }

		void OnEnable() { current = this; }

		public bool IsPointerOverGameObject() { return IsPointerOver(Input.mousePosition); }

		public bool IsPointerOverGameObject(int pointerId)
		{
			Touch[] touches = Input.touches.Where(t => t.fingerId == pointerId).ToArray();
			return touches.Length > 0 && IsPointerOver(touches[0].position);
		}

		static bool IsPointerOver(Vector2 point)
		{
			foreach (Graphic g in FindObjectsOfType<Graphic>()) {
				if (!g.enabled || !g.raycastTarget || !RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, point)) continue;
				if (g.GetComponents<ICanvasRaycastFilter>().All(f => f.IsRaycastLocationValid(point, null))) return true;
			}
			return false;
		}
	}
}
