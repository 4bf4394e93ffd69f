// Stand-in for the game's server (not its code): an achievement of the game.
namespace GameServer
{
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
