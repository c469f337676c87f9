// Stand-in for Unity's UnityEvent: listeners set on a prefab or in the scene are copied with it, as persistent calls are.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) {
				try {
					call();
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
		}
	}
}
