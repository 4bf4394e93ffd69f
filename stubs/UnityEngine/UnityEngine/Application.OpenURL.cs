// Stand-in for the Unity engine (not Unity's code): opening a page in the device's browser; no browser here.
namespace UnityEngine
{
	public static partial class Application
	{
		public static void OpenURL(string url)
		{
		}
	}
}
