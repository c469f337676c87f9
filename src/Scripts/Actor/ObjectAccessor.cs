using UnityEngine;

/// <summary>
/// Gives the scene's object of type T, cached while it lives.
/// </summary>
public static class ObjectAccessor<T> where T : Object {
	private static T cached;

	public static T instance {
		get {
			if (cached == null) {
				cached = Object.FindObjectOfType<T>();
			}
			return cached;
		}
	}
}
