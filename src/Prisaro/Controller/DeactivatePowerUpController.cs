using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class DeactivatePowerUpController : AbstractController
	{
		private PowerUpModel _powerUpModel;
		private PlayerModel _playerModel;

		public override void CreationComplete()
		{
			_powerUpModel = GetModel<PowerUpModel>();
			_playerModel = GetModel<PlayerModel>();
		}

		public override void Execute()
		{
			PowerUpModel.POWER_UP_TYPE powerUp = GetEvent<MVCEvent<PowerUpModel.POWER_UP_TYPE>>().content;
			if (powerUp == PowerUpModel.POWER_UP_TYPE.BOOSTER)
			{
				_playerModel.isInBoosterMode = false;
				_playerModel.targetSpeed = _playerModel.speedArray[_playerModel.speedIndex];
			}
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
