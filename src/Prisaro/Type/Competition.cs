using Prisaro.Type.Enum;

namespace Prisaro.Type
{
	/// <summary>
	/// A competition: a course run against the clock. Its medals are the times to beat (starTimes, in
	/// milliseconds, the first the easiest); itemIdRewards holds the item won for each medal. The medal indexes
	/// (GetLastScoreStar, GetBestScoreStar) are -1 when no time beat any.
	/// </summary>
	public class Competition
	{
		public int id;
		public CompetitionDifficultyEnum difficulty;
		/// <summary>Hard currency to unlock it (0: not a special competition).</summary>
		public int unlockHardCurrency;
		public int[] starTimes = new int[0];
		public int[] itemIdRewards = new int[0];
		/// <summary>The last time run, in milliseconds (0: never run).</summary>
		public int lastTime;
		/// <summary>The best time run, in milliseconds (0: never run).</summary>
		public int bestTime;
		/// <summary>Whether the player has unlocked it (a competition with no unlock price is open to all).</summary>
		public bool isUnlocked;
		/// <summary>Seconds to wait after a start before starting it again.</summary>
		public int retryDelay;
		/// <summary>The Unix time of the player's last start (0: none, or its wait skipped).</summary>
		public int lastPlay;

		public int GetLastScoreStar()
		{
			return GetStar(lastTime);
		}

		public int GetBestScoreStar()
		{
			return GetStar(bestTime);
		}

		private int GetStar(int time)
		{
			int star = -1;
			for (int i = 0; i < starTimes.Length; i++)
			{
				if (time > 0 && time <= starTimes[i])
				{
					star = i;
				}
			}
			return star;
		}
	}
}
