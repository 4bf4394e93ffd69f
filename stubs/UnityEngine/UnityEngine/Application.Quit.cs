// Stand-in for the Unity engine (not Unity's code): the application and the device it runs on. This part:
// quitting. Unity stops the player; here the frames are run by the program that drives the stand-in (the
// example, the tests), which goes on: quitting is only logged.
namespace UnityEngine
{
	public static partial class Application
	{
		public static void Quit()
		{
			Debug.Log("Application.Quit");
		}
	}
}
