// Stand-in for Unity's Component: a part of a GameObject; lifecycle messages are sent by Host.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool enableSent;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go != null ? go.name : base.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		internal virtual bool isEnabled { get { return true; } }

		internal void Wake()
		{
			if (!awoken) {
				awoken = true;
				Messages.Send(this, "Awake", null, true);
			}
			if (this && !enableSent && isEnabled && go.activeInHierarchy) {
				enableSent = true;
				Messages.Send(this, "OnEnable", null, true);
			}
		}

		internal void Sleep()
		{
			if (!enableSent) return;
			enableSent = false;
			Messages.Send(this, "OnDisable", null, true);
		}

		internal void DestroyNow()
		{
			if (destroyed) return;
			Sleep();
			if (awoken) Messages.Send(this, "OnDestroy", null, true);
			destroyed = true;
			go.components.Remove(this);
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			go.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.components.ToArray()) received |= Messages.Send(c, methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}
	}
}
