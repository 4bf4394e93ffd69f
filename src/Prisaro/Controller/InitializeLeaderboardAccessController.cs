using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Service;

namespace Prisaro.Controller
{
	public class InitializeLeaderboardAccessController : AbstractController
	{
		private LeaderboardModel _leaderboardModel;
		private MSDKLeaderboardService _msdkLeaderboardService;

		public override void CreationComplete()
		{
			_leaderboardModel = GetModel<LeaderboardModel>();
			_msdkLeaderboardService = GetService<MSDKLeaderboardService>();
		}

		public override void Execute()
		{
			_leaderboardModel.accessible = _msdkLeaderboardService.IsAvailable();
		}
	}
}
