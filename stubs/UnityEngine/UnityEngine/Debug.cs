// Stand-in for the Unity engine (not Unity's code): the console, printed to standard output and told to
// Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
			Application.CallLogCallback(message, LogType.Log);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
			Application.CallLogCallback(message, LogType.Warning);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
			Application.CallLogCallback(message, LogType.Error);
		}
	}
}
