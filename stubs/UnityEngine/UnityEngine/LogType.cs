// Stand-in for the Unity engine (not Unity's code): the kinds of the console's messages.
namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}
}
