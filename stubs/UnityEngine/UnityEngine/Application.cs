// Stand-in for the Unity engine (not Unity's code): the application: its log messages told to whoever listens, its
// network, platform, language, URLs opened and quitting.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void CallLogCallback(object message, LogType type)
		{
			LogCallback callback = logMessageReceived;
			if (callback != null)
			{
				callback(message == null ? "Null" : message.ToString(), System.Environment.StackTrace, type);
			}
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static RuntimePlatform platform
		{
			get
			{
				switch (Environment.OSVersion.Platform)
				{
					case PlatformID.Win32NT:
						return RuntimePlatform.WindowsPlayer;
					case PlatformID.MacOSX:
						return RuntimePlatform.OSXPlayer;
					default:
						return RuntimePlatform.LinuxPlayer;
				}
			}
		}

		public static void OpenURL(string url)
		{
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}
	}
}
