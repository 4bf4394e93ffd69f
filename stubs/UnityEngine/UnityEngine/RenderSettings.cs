// Stand-in for the Unity engine (not Unity's code): the scene's render settings, kept; nothing is drawn.
namespace UnityEngine
{
	public static class RenderSettings
	{
		private static bool _fog;
		private static Color _fogColor = Color.white;
		private static float _fogDensity;
		private static float _fogStartDistance;
		private static float _fogEndDistance;

		public static bool fog
		{
			get { return _fog; }
			set { _fog = value; }
		}

		public static Color fogColor
		{
			get { return _fogColor; }
			set { _fogColor = value; }
		}

		public static float fogDensity
		{
			get { return _fogDensity; }
			set { _fogDensity = value; }
		}

		public static float fogStartDistance
		{
			get { return _fogStartDistance; }
			set { _fogStartDistance = value; }
		}

		public static float fogEndDistance
		{
			get { return _fogEndDistance; }
			set { _fogEndDistance = value; }
		}
	}
}
