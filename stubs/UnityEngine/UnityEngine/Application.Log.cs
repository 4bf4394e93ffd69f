// Stand-in for the Unity engine (not Unity's code): the console's messages told to whoever listens, as Debug
// prints them.
namespace UnityEngine
{
	public static partial class Application
	{
		/// <summary>A console message: its text, the stack where it was written, its kind.</summary>
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		/// <summary>Each message that Debug writes.</summary>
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
