// Stand-in for the Unity engine (not Unity's code): game time, advanced by EngineLoop one frame at a time.
namespace UnityEngine
{
	public static class Time
	{
		private static float _time;
		private static float _deltaTime = 1f / 30f;
		private static int _frameCount;

		public static float time
		{
			get { return _time; }
		}

		public static float deltaTime
		{
			get { return _deltaTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)(System.DateTime.UtcNow - System.Diagnostics.Process.GetCurrentProcess().StartTime.ToUniversalTime()).TotalSeconds; }
		}

		public static int frameCount
		{
			get { return _frameCount; }
		}

		internal static void Advance(float seconds)
		{
			_deltaTime = seconds;
			_time += seconds;
			_frameCount++;
		}
	}
}
