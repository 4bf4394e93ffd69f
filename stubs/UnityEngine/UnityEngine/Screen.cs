// Stand-in for the Unity engine (not Unity's code): the device's screen; nothing turns.
namespace UnityEngine
{
	public static class Screen
	{
		public static ScreenOrientation orientation
		{
			set { }
		}

		public static int width
		{
			get { return 1136; }
		}

		public static int height
		{
			get { return 640; }
		}

		public static bool autorotateToLandscapeLeft;
		public static bool autorotateToLandscapeRight;
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
	}
}
