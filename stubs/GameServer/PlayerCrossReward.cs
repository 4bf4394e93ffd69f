// Stand-in for the game's server (not its code): a partner game's reward given to a player.
namespace GameServer
{
	public class PlayerCrossReward
	{
		public int questId;
		public string code;
		public int endDate;
	}
}
