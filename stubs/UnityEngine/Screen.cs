// Stand-in for Unity's Screen: a size the host sets.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}
}
