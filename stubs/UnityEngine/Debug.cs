// Stand-in for Unity's Debug: messages are kept in Host.log, errors in Host.errors and on standard error.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Host.log.Add(message + ""); }

		public static void LogError(object message)
		{
			Host.errors.Add(message + "");
			Console.Error.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception) { LogError(exception); }
	}
}
