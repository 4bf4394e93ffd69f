// Stand-in for the Unity engine (not Unity's code): the application and the device it runs on. This part: the
// device's language, English on the stand-in.
namespace UnityEngine
{
	public static partial class Application
	{
		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}
	}
}
