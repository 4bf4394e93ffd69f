using Ownion.Service;
using UnityEngine;

namespace Prisaro.Service
{
	/// <summary>
	/// Warps the game time: Warp sets the time scale for a while (in real seconds), after which time runs at
	/// normal speed again; the time runs normally again when the service stops.
	/// </summary>
	public class TimeWarpService : AbstractService
	{
		private float _endTime = -1f;

		public bool isWarping
		{
			get { return _endTime >= 0f; }
		}

		public void Warp(float timeScale, float duration)
		{
			Time.timeScale = timeScale;
			_endTime = Time.realtimeSinceStartup + duration;
		}

		public void Restore()
		{
			Time.timeScale = 1f;
			_endTime = -1f;
		}

		public override void Update()
		{
			if (isWarping && Time.realtimeSinceStartup >= _endTime)
			{
				Restore();
			}
		}

		public override void Stop()
		{
			if (isWarping)
			{
				Restore();
			}
		}
	}
}
