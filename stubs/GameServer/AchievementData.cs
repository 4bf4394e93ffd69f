// Stand-in for the game's server (not its code): an achievement of the game.
namespace GameServer
{
	/// <summary>
	/// An achievement: the metric it counts, and by level (0, 1, 2) the count to reach and the hard currency
	/// it rewards.
	/// </summary>
	public class AchievementData
	{
		public int metric;
		public int[] requirements;
		public int[] rewards;

		public AchievementData(int metric, int[] requirements, int[] rewards)
		{
			this.metric = metric;
			this.requirements = requirements;
			this.rewards = rewards;
		}
	}
}
