using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using UnityEngine;

namespace Prisaro.Controller
{
	public class PlayerSpeedController : AbstractController
	{
		public override void Execute()
		{
			PlayerModel playerModel = GetModel<PlayerModel>();
			if (evt.id == PlayerEvent.SET_SPEED)
			{
				float speed = GetEvent<MVCEvent<float>>().content;
				playerModel.speedIndex = playerModel.GetSpeedIndex(speed);
				playerModel.targetSpeed = speed;
				return;
			}
			if (evt.id == PlayerEvent.ACCELERATE && playerModel.speedIndex < playerModel.speedArray.Length - 1)
			{
				playerModel.stamina = Mathf.Clamp(playerModel.stamina - playerModel.staminaAccelerationCost, 0f, playerModel.maxStamina);
				playerModel.speedIndex++;
			}
			else if (evt.id == PlayerEvent.DECELERATE && playerModel.speedIndex > 0)
			{
				playerModel.speedIndex--;
			}
			playerModel.targetSpeed = playerModel.speedArray[playerModel.speedIndex] * (playerModel.isInBoosterMode ? PowerUpModel.BOOSTER_POWER : 1f);
			playerModel.speedManuallyChanged.Execute(playerModel.targetSpeed);
		}
	}
}
