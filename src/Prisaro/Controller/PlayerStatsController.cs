using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class PlayerStatsController : AbstractController
	{
		public override void Execute()
		{
			PlayerModel playerModel = GetModel<PlayerModel>();
			Horse horse = GetModel<HorsesModel>().GetCurrentHorse();
			if (horse == null)
			{
				return;
			}
			playerModel.jump = horse.jump;
			playerModel.maxStamina = PlayerModel.STAMINA_BASE + PlayerModel.STAMINA_STAT_VALUE * horse.stamina;
			playerModel.staminaAccelerationCost = playerModel.maxStamina / PlayerModel.STAMINA_TAP_CAPACITY_BEGINNER;
			if (GetEvent<MVCEvent<bool>>().content || playerModel.stamina > playerModel.maxStamina)
			{
				playerModel.stamina = playerModel.maxStamina;
			}
		}
	}
}
