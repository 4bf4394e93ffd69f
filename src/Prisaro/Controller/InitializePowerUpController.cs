using System.Collections.Generic;
using Ownion.Controller;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class InitializePowerUpController : AbstractController
	{
		private PowerUpModel _powerUpModel;

		public override void CreationComplete()
		{
			_powerUpModel = GetModel<PowerUpModel>();
		}

		public override void Execute()
		{
			List<PowerUpModel.POWER_UP_TYPE> powerUps = GetEvent<PowerUpEvent>().powerUpList;
			_powerUpModel.powerUpOne = powerUps != null && powerUps.Count > 0 ? powerUps[0] : PowerUpModel.POWER_UP_TYPE.NONE;
			_powerUpModel.powerUpTwo = powerUps != null && powerUps.Count > 1 ? powerUps[1] : PowerUpModel.POWER_UP_TYPE.NONE;
			_powerUpModel.isInActivity = false;
			_powerUpModel.activityPowerUpQuantities.Clear();
			_powerUpModel.state = ModelState.AVAILABLE;
		}
	}
}
