using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Forgets the leaderboard's scores once it is closed, and leaves the duplicated item mode.
	/// </summary>
	public class ResetLeaderboardController : AbstractController
	{
		private LeaderboardModel _leaderboardModel;

		public override void CreationComplete()
		{
			_leaderboardModel = GetModel<LeaderboardModel>();
		}

		public override void Execute()
		{
			_leaderboardModel.duplicatedItemMode = false;
			_leaderboardModel.ClearScores();
		}
	}
}
