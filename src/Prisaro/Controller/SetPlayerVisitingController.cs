using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class SetPlayerVisitingController : AbstractController
	{
		public override void Execute()
		{
			int playerId = GetEvent<MVCEvent<int>>().content;
			if (playerId != -1)
			{
				GetModel<ApplicationModel>().visitedPlayerId = playerId;
			}
		}
	}
}
