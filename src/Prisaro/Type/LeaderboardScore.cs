namespace Prisaro.Type
{
	public class LeaderboardScore
	{
		public string userId;
		public string userName;
		public long score;
		public int rank;
	}
}
