// Stand-in for Unity's Input: mouse, keys and touches the host sets for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static bool mouseHeld, mouseWasHeld;
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		public static bool touchSupported;
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		/// <summary>Host side: where the mouse is for the next frame, and whether its left button is held.</summary>
		public static void SetMouse(Vector3 position, bool held)
		{
			mousePosition = position;
			mouseHeld = held;
		}

		/// <summary>Host side: a key released during the next frame.</summary>
		public static void ReleaseKey(KeyCode key) { keysUp.Add(key); }

		/// <summary>Host side: the touches of the next frame.</summary>
		public static void SetTouches(params Touch[] current) { touches = current; }

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void EndFrame()
		{
			mouseWasHeld = mouseHeld;
			keysUp.Clear();
		}

		internal static void Reset()
		{
			mouseHeld = mouseWasHeld = false;
			mousePosition = Vector3.zero;
			touchSupported = false;
			touches = new Touch[0];
			keysUp.Clear();
			SystemInfo.deviceType = DeviceType.Desktop;
		}
	}
}
