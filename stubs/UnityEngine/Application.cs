// Stand-in for Unity's Application: the save folder comes from the UNITY_PERSISTENT_DATA_PATH setting.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath
		{
			get {
				return Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
					?? Path.Combine(Path.GetTempPath(), "UnityPersistentData");
			}
		}

		public static RuntimePlatform platform { get { return Host.platform; } }

		public static void Quit() { Host.quitRequested = true; }
	}
}
