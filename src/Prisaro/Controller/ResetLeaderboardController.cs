using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ResetLeaderboardController : AbstractController
	{
		private LeaderboardModel _leaderboardModel;

		public override void CreationComplete()
		{
			_leaderboardModel = GetModel<LeaderboardModel>();
		}

		public override void Execute()
		{
			_leaderboardModel.ClearScores();
		}
	}
}
