namespace Prisaro.Type
{
	/// <summary>
	/// A score of a leaderboard: the player (the SDK's user id and name), the score and its rank.
	/// </summary>
	public class LeaderboardScore
	{
		public string userId;
		public string userName;
		public long score;
		public int rank;
	}
}
