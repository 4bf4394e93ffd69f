using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class DeactivatePowerUpController : AbstractController
	{
		private PowerUpModel _powerUpModel;

		public override void CreationComplete()
		{
			_powerUpModel = GetModel<PowerUpModel>();
		}

		public override void Execute()
		{
			PowerUpModel.POWER_UP_TYPE powerUp = GetEvent<MVCEvent<PowerUpModel.POWER_UP_TYPE>>().content;
			Dispatcher.BroadcastDown(evt);
			if (!_powerUpModel.isInActivity)
			{
				return;
			}
			if (powerUp == _powerUpModel.powerUpOne && _powerUpModel.activityPowerUpQuantities.Count > 0 && _powerUpModel.activityPowerUpQuantities[0] == 0)
			{
				_powerUpModel.powerUpOne = PowerUpModel.POWER_UP_TYPE.NONE;
			}
			else if (powerUp == _powerUpModel.powerUpTwo && _powerUpModel.activityPowerUpQuantities.Count > 1 && _powerUpModel.activityPowerUpQuantities[1] == 0)
			{
				_powerUpModel.powerUpTwo = PowerUpModel.POWER_UP_TYPE.NONE;
			}
		}
	}
}
