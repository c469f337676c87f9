// Stand-in for Unity's GameObject: components, activation and messages, kept in Host's scene list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		internal bool keptOnLoad;
		Transform trans;

		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(typeof(Transform), name) { }

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(Type transformType, string name)
		{
			this.name = name;
			prefab = Host.makingPrefabs;
			trans = (Transform)Activator.CreateInstance(transformType, true);
			Attach(trans);
			all.Add(this);
		}

		public Transform transform { get { return trans; } }

		internal bool inScene { get { return !destroyed && !trans.root.gameObject.prefab; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!r.m_Type0.IsAbstract && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			}
			if (type == typeof(RectTransform) && !(trans is RectTransform)) {
				var rt = new RectTransform();
				rt.CopyFrom(trans);
				components[components.IndexOf(trans)] = rt;
				rt.go = this;
				trans = rt;
				return rt;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Cloner.InitSerialized(c, 0);
			Attach(c);
			if (inScene && activeInHierarchy && !Host.loading) c.Wake();
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && c); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && c); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(c => (c as Object)); }

		public T[] GetComponents<T>() { return components.OfType<T>().Where(c => (c as Object)).ToArray(); }

		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }

		public static GameObject FindWithTag(string tag)
		{
			// Any tag string is accepted here, and an unmatched one gives null; Unity throws a
			// UnityException when the tag is not defined in the project.
			return all.FirstOrDefault(g => g.tag == tag && g.inScene && g.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!inScene || Host.loading) return;
			if (!wasActive && activeInHierarchy) Activate();
			else if (wasActive && !activeInHierarchy) Deactivate();
		}

		IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform child in trans.children.ToArray())
				foreach (GameObject g in child.gameObject.Hierarchy()) yield return g;
		}

		internal void Activate()
		{
			if (!inScene || !activeInHierarchy || Host.loading) return;
			foreach (GameObject g in Hierarchy().ToList()) {
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray()) if (c && g.activeInHierarchy) c.Wake();
			}
		}

		void Deactivate()
		{
			foreach (GameObject g in Hierarchy().ToList())
				foreach (Component c in g.components.ToArray()) c.Sleep();
		}

		internal void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in trans.children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray()) c.DestroyNow();
			destroyed = true;
			trans.AttachTo(null);
			all.Remove(this);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray()) received |= Messages.Send(c, methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (GameObject g in Hierarchy().ToList()) {
				if (g != this && !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray()) received |= Messages.Send(c, methodName, parameter, true);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
	}
}
