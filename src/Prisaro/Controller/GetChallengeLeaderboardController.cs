using Ownion.Controller;

namespace Prisaro.Controller
{
	public class GetChallengeLeaderboardController : AbstractController
	{
		public override void Execute()
		{
		}
	}
}
