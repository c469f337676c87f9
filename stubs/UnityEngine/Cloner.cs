// Stand-in for Unity's serialization on Instantiate: copies serialized fields, re-pointing references into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
		{
			GameObject clone = CreateShells(source, null, map);
			foreach (var pair in new List<KeyValuePair<object, object>>(map)) {
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			return clone;
		}

		static GameObject CreateShells(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var clone = new GameObject(source.transform.GetType(), source.name);
			clone.tag = source.tag;
			clone.activeSelf = source.activeSelf;
			map[source] = clone;
			map[source.transform] = clone.transform;
			if (parent != null) clone.transform.AttachTo(parent);
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CreateShells(child.gameObject, clone.transform, map);
			return clone;
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		/// <summary>Copies the fields Unity serializes: public or [SerializeField], not static or [NonSerialized],
		/// of serializable types; the engine's own components copy all their state.</summary>
		public static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(Fields)) {
					if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (!engine && (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.IsInitOnly || !Serializable(f.FieldType))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, engine, 0));
				}
			}
		}

		/// <summary>A new script's serialized fields are never null in Unity: classes, arrays and lists get empty instances.</summary>
		public static void InitSerialized(object obj, int depth)
		{
			for (Type t = obj.GetType(); t != null && !IsEngineType(t) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Fields)) {
					Type ft = f.FieldType;
					if (f.IsDefined(typeof(NonSerializedAttribute)) || !f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.IsInitOnly
						|| !Serializable(ft) || typeof(Object).IsAssignableFrom(ft) || f.GetValue(obj) != null || depth > 7) continue;
					if (ft == typeof(string)) f.SetValue(obj, "");
					else if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
					else if (!ft.IsValueType) {
						object value = Activator.CreateInstance(ft, true);
						InitSerialized(value, depth + 1);
						f.SetValue(obj, value);
					}
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (IsEngineType(t) && t.IsValueType) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static object CopyValue(object value, Dictionary<object, object> map, bool engine, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			Type t = value.GetType();
			// A struct is copied whole, unserialized fields included, and Object references inside
			// it are not re-pointed into the clone, unlike Unity.
			if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate || t.IsValueType) return value;
			// Nesting deeper than 7 levels gives null here; Unity's serialization stops at a depth
			// of 10.
			if (depth > 7) return null;
			if (value is Array array) {
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, engine, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map, engine, depth + 1));
				return copy;
			}
			if (!IsEngineType(t) && !Serializable(t)) return engine ? value : null;
			// The copy takes the value's runtime type, so a derived instance stays derived; Unity
			// keeps only the field's declared type for plain serializable classes.
			object clone = Activator.CreateInstance(t, true);
			CopyFields(value, clone, map);
			return clone;
		}
	}
}
