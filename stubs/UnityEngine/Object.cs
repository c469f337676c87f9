// Stand-in for Unity's Object: identity, destruction and instantiation, run by Host instead of the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null) || x.destroyed;
			bool yNull = ReferenceEquals(y, null) || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return exists != null; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj) Host.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj is GameObject go) go.DestroyNow();
			else if (obj is Component c) c.DestroyNow();
			else if (obj) obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Any target is accepted here and its root is marked to be kept. Unity applies
			// DontDestroyOnLoad only to root GameObjects or components on them and otherwise just
			// warns.
			if (go) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in GameObject.all.ToArray()) {
				if (!go.inScene || !go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Instantiate(original, (Vector3?)position, (Quaternion?)rotation);
		}

		static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) {
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				Cloner.CopyFields(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return (T)copy;
			}
			var map = new Dictionary<object, object>();
			GameObject clone = Cloner.CloneHierarchy(source, map);
			clone.name = source.name + "(Clone)";
			if (position.HasValue) {
				clone.transform.position = position.Value;
				clone.transform.rotation = rotation.Value;
			}
			clone.Activate();
			return (T)map[original];
		}
	}
}
