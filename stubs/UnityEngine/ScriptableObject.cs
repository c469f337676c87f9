// Stand-in for Unity's ScriptableObject: a data asset, created in code by the host.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			var asset = new T { name = typeof(T).Name };
			Cloner.InitSerialized(asset, 0);
			return asset;
		}
	}
}
