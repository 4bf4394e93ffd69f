// Stand-in for the Unity engine (not Unity's code): game time, advanced by EngineLoop one frame at a time.
namespace UnityEngine
{
	public static class Time
	{
		private static float _time;
		private static float _deltaTime = 1f / 30f;
		private static float _timeScale = 1f;
		private static int _frameCount;
		private static readonly System.Diagnostics.Stopwatch _realtime = System.Diagnostics.Stopwatch.StartNew();

		public static float time
		{
			get { return _time; }
		}

		public static float deltaTime
		{
			get { return _deltaTime * _timeScale; }
		}

		public static float timeScale
		{
			get { return _timeScale; }
			set { _timeScale = value; }
		}

		public static int frameCount
		{
			get { return _frameCount; }
		}

		/// <summary>Real seconds since the game started, whatever the frames.</summary>
		public static float realtimeSinceStartup
		{
			get { return (float)_realtime.Elapsed.TotalSeconds; }
		}

		internal static void Advance(float seconds)
		{
			_deltaTime = seconds;
			_time += seconds * _timeScale;
			_frameCount++;
		}
	}
}
