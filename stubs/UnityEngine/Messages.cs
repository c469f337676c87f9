// Stand-in for Unity's message dispatch: a method found by name on the runtime type, then its base types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Messages
	{
		static readonly Dictionary<string, MethodInfo[]> cache = new Dictionary<string, MethodInfo[]>();

		static MethodInfo[] Candidates(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			if (cache.TryGetValue(key, out MethodInfo[] found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
				if (found.Length > 0) break;
			}
			cache[key] = found;
			return found;
		}

		internal static MethodInfo Find(Type type, string name, object value)
		{
			MethodInfo[] candidates = Candidates(type, name);
			if (value != null) {
				MethodInfo withArg = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
				if (withArg != null) return withArg;
			}
			return candidates.FirstOrDefault(m => m.GetParameters().Length == 0)
				?? candidates.FirstOrDefault(m => value == null && !m.GetParameters()[0].ParameterType.IsValueType);
		}

		internal static bool Send(Component c, string name, object value, bool includeDisabled)
		{
			if (!(c is MonoBehaviour) || !c) return false;
			if (!includeDisabled && !((Behaviour)c).enabled) return false;
			MethodInfo m = Find(c.GetType(), name, value);
			if (m == null) return false;
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}
	}
}
