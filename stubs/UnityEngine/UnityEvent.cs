// Stand-in for Unity's UnityEvent: listeners set on a prefab or in the scene are copied with it, as persistent calls are.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) Call(call.Invoke);
		}

		/// <summary>Calls a listener; what it throws is logged and the other listeners still run, as in Unity.</summary>
		internal static void Call(Action call)
		{
			try {
				call();
			} catch (Exception e) {
				Debug.LogException(e);
			}
		}
	}

	/// <summary>An event with one argument, as a toggle's or a dropdown's onValueChanged.</summary>
	[Serializable]
	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in listeners.ToArray()) UnityEvent.Call(() => call(arg0));
		}
	}
}
