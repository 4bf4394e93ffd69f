// Stand-in for the game's server (not its code): a player's record of a challenge.
namespace GameServer
{
	public class Challenge
	{
		public int id;
		public int score;
		public int lastPlay;

		public Challenge(int id)
		{
			this.id = id;
		}
	}
}
