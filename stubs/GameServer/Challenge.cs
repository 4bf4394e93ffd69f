// Stand-in for the game's server (not its code): a player's record of a challenge.
namespace GameServer
{
	/// <summary>A challenge's best score and the last time it was played (its waiting time starts then).</summary>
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
