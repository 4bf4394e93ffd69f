using Ownion.Service;
using UnityEngine;

namespace Prisaro.Service
{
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
