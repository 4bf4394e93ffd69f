using Ownion.Controller;

namespace Prisaro.Controller
{
	public class ResetLeaderboardController : AbstractController
	{
		public override void Execute()
		{
		}
	}
}
