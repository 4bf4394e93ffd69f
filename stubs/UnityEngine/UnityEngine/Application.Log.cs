// Stand-in for the Unity engine (not Unity's code): the console's messages told to whoever listens, as Debug
// prints them.
namespace UnityEngine
{
	public static partial class Application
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
	}
}
