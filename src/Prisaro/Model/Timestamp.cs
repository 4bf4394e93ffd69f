using System;

namespace Prisaro.Model
{
	/// <summary>
	/// The time of the game: now is Unix time in seconds.
	/// </summary>
	public static class Timestamp
	{
		private static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static int now
		{
			get { return (int)(DateTime.UtcNow - EPOCH).TotalSeconds; }
		}
	}
}
