using Ownion.Controller;

namespace Prisaro.Controller
{
	public class GetLeaderboardScoresController : AbstractController
	{
		public override void Execute()
		{
		}
	}
}
