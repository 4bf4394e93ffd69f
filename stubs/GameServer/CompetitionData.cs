// Stand-in for the game's server (not its code): a competition of the game.
namespace GameServer
{
	/// <summary>A competition: its unlock price in hard currency (0: open to all) and the seconds to wait between starts.</summary>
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
