using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class PlayerExhaustController : AbstractController
	{
		public override void Execute()
		{
			GetModel<PlayerModel>().Exhaust();
		}
	}
}
