using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class GetLeaderboardScoresController : AbstractController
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
			GetScoresEvent scoresEvent = GetEvent<GetScoresEvent>();
			string leaderboardKey = scoresEvent.leaderboardKey;
			int focusPlayerId = scoresEvent.focusPlayerId;
			if (!_leaderboardModel.accessible)
			{
				_leaderboardModel.SetScores(leaderboardKey, focusPlayerId, new List<LeaderboardScore>());
				return;
			}
			_msdkLeaderboardService.GetScores(leaderboardKey, delegate(List<LeaderboardScore> scores)
			{
				_leaderboardModel.SetScores(leaderboardKey, focusPlayerId, scores);
			});
		}
	}
}
