// Stand-in for Unity's SceneManager: the scene the host registered is built at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }
	}
}
