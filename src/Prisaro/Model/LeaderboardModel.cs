using Ownion.Model;

namespace Prisaro.Model
{
	public class LeaderboardModel : IModel
	{
		public static readonly string TROPHY_LEADERBOARD_KEY = "trophies";

		public string GetTrophyLeaderboardKey()
		{
			return TROPHY_LEADERBOARD_KEY;
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
