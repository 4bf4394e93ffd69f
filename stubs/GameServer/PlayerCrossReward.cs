// Stand-in for the game's server (not its code): a partner game's reward given to a player.
namespace GameServer
{
	/// <summary>
	/// A partner game's reward given to a player for a quest: its activation code and the unix time it ends.
	/// </summary>
	public class PlayerCrossReward
	{
		public int questId;
		public string code;
		public int endDate;
	}
}
