using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class PlayerTurnController : AbstractController
	{
		public override void Execute()
		{
			PlayerModel playerModel = GetModel<PlayerModel>();
			if (playerModel.canMove)
			{
				playerModel.locomotionModule.Steer(GetEvent<MVCEvent<float>>().content);
			}
		}
	}
}
