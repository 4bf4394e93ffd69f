// Stand-in for the game's server (not its code): what the server keeps of a player in a competition.
namespace GameServer
{
	public class PlayerCompetition
	{
		public bool unlocked;
		public int lastPlay;
	}
}
