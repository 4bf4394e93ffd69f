namespace Prisaro.Type
{
	public class LeaderboardScore
	{
		public int rank;
	}
}
