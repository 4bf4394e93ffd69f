// Stand-in for the Unity engine (not Unity's code): the scene's render settings; nothing is drawn.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static bool fog
		{
			set { }
		}

		public static Color fogColor
		{
			set { }
		}

		public static float fogDensity
		{
			set { }
		}

		public static float fogStartDistance
		{
			set { }
		}

		public static float fogEndDistance
		{
			set { }
		}
	}
}
