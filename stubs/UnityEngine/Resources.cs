// Stand-in for Unity's Resources: the assets the host registered under their paths.
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Host.resources.TryGetValue(path, out Object asset) ? asset : null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Host.resources.Where(r => r.Key.StartsWith(path)).Select(r => r.Value).OfType<T>().ToArray();
		}
	}
}
