// Stand-in for the game's server (not its code): a competition of the game.
namespace GameServer
{
	public class CompetitionData
	{
		public int unlockCost;
		public int retryDelay;

		public CompetitionData(int unlockCost, int retryDelay)
		{
			this.unlockCost = unlockCost;
			this.retryDelay = retryDelay;
		}
	}
}
