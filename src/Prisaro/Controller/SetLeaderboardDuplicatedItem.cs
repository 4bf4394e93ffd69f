using Ownion.Controller;

namespace Prisaro.Controller
{
	public class SetLeaderboardDuplicatedItem : AbstractController
	{
		public override void Execute()
		{
		}
	}
}
