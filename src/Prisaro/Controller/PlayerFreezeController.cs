using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class PlayerFreezeController : AbstractController
	{
		public override void Execute()
		{
			GetModel<PlayerModel>().lockMove = GetEvent<MVCEvent<bool>>().content;
		}
	}
}
