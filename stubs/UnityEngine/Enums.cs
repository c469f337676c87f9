// Stand-in for Unity's enums that the scripts use.
namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	/// <summary>
	/// Only two of Unity's platforms, with Unity's numeric values.
	/// </summary>
	public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Escape = 27 }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
