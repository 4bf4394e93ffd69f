using Ownion.Controller;

namespace Prisaro.Controller
{
	public class InitializeLeaderboardAccessController : AbstractController
	{
		public override void Execute()
		{
		}
	}
}
