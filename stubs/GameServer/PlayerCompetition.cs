// Stand-in for the game's server (not its code): what the server keeps of a player in a competition.
namespace GameServer
{
	/// <summary>A player's competition: whether unlocked, and the Unix time of the last start (0: none or its wait skipped).</summary>
	public class PlayerCompetition
	{
		public bool unlocked;
		public int lastPlay;
	}
}
