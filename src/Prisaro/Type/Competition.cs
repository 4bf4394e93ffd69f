using System.Collections.Generic;
using Prisaro.Type.Enum;
using QuestTool.Scenaries;

namespace Prisaro.Type
{
	public class Competition
	{
		public int id;
		public CompetitionDifficultyEnum difficulty;
		public int unlockHardCurrency;
		public int[] starTimes = new int[0];
		public int[] itemIdRewards = new int[0];
		public int lastTime;
		public int bestTime;
		public List<Obstacle> obstacles = new List<Obstacle>();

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
