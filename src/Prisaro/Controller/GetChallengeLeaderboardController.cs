using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class GetChallengeLeaderboardController : AbstractController
	{
		public override void Execute()
		{
			int challengeId = GetEvent<GetChallengeLeaderboardEvent>().challengeId;
			Dispatcher.Dispatch(new GetScoresEvent(GetScoresEvent.WORLD_SCORE, LeaderboardModel.CHALLENGE_LEADERBOARD_KEY + challengeId, GetModel<UserModel>().playerId));
		}
	}
}
