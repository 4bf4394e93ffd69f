using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class PlayerBrakeController : AbstractController
	{
		public override void Execute()
		{
			PlayerModel playerModel = GetModel<PlayerModel>();
			if (playerModel.canBrake)
			{
				playerModel.animationModule.Trigger(PlayerModel.ANIMATION_PARAMETERS[PlayerModel.AnimationTriggerEnum.BRAKE]);
				playerModel.speedIndex = PlayerModel.PACES[PaceNames.IDLE].index;
				playerModel.targetSpeed = playerModel.speedArray[playerModel.speedIndex];
			}
		}
	}
}
