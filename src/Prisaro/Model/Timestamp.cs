using System;
using UnityEngine;

namespace Prisaro.Model
{
	public static class Timestamp
	{
		private static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		private static int _serverTimestamp;
		private static float _syncTime;

		public static int serverTimestamp
		{
			get { return _serverTimestamp; }
			set
			{
				_serverTimestamp = value;
				_syncTime = Time.realtimeSinceStartup;
			}
		}

		public static int now
		{
			get
			{
				if (_serverTimestamp == 0)
				{
					return (int)(DateTime.UtcNow - EPOCH).TotalSeconds;
				}
				return _serverTimestamp + (int)(Time.realtimeSinceStartup - _syncTime);
			}
		}

		public static DateTime date
		{
			get { return EPOCH.AddSeconds(now); }
		}
	}
}
