using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class PlayerJumpStateController : AbstractController
	{
		public override void Execute()
		{
			PlayerModel playerModel = GetModel<PlayerModel>();
			JumpEvent jumpEvent = GetEvent<JumpEvent>();
			if (evt.id == JumpEvent.SET_BUTTON)
			{
				playerModel.jumpButtonActive = jumpEvent.isActive;
				return;
			}
			playerModel.playerJumpState = jumpEvent.state;
			playerModel.environment.timeScale = jumpEvent.timeScale;
		}
	}
}
