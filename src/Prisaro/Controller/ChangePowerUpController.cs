using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ChangePowerUpController : AbstractController
	{
		protected PowerUpModel _powerUpModel;
		private InventoryModel _inventoryModel;

		public override void CreationComplete()
		{
			_powerUpModel = GetModel<PowerUpModel>();
			_inventoryModel = GetModel<InventoryModel>();
		}

		public override void Execute()
		{
			if (evt.id == PowerUpEvent.RESTORE_POWER_UPS)
			{
				_powerUpModel.isInActivity = false;
				_powerUpModel.activityPowerUpQuantities.Clear();
				return;
			}

			List<PowerUpModel.POWER_UP_TYPE> powerUps = GetEvent<PowerUpEvent>().powerUpList;
			if (powerUps == null)
			{
				powerUps = OwnedPowerUps();
			}
			_powerUpModel.powerUpOne = powerUps.Count > 0 ? powerUps[0] : PowerUpModel.POWER_UP_TYPE.NONE;
			_powerUpModel.powerUpTwo = powerUps.Count > 1 ? powerUps[1] : PowerUpModel.POWER_UP_TYPE.NONE;

			if (evt.id == PowerUpEvent.CHANGE_POWER_UPS_FOR_ACTIVITY)
			{
				_powerUpModel.isInActivity = true;
				_powerUpModel.activityPowerUpQuantities.Clear();
				_powerUpModel.activityPowerUpQuantities.Add(_powerUpModel.powerUpOne != PowerUpModel.POWER_UP_TYPE.NONE ? 1 : 0);
				_powerUpModel.activityPowerUpQuantities.Add(_powerUpModel.powerUpTwo != PowerUpModel.POWER_UP_TYPE.NONE ? 1 : 0);
			}
		}

		private List<PowerUpModel.POWER_UP_TYPE> OwnedPowerUps()
		{
			List<PowerUpModel.POWER_UP_TYPE> powerUps = new List<PowerUpModel.POWER_UP_TYPE>();
			foreach (KeyValuePair<PowerUpModel.POWER_UP_TYPE, uint> powerUp in PowerUpModel.POWER_UP_IDS)
			{
				if (_inventoryModel.GetItemQuantity(powerUp.Value) > 0)
				{
					powerUps.Add(powerUp.Key);
				}
			}
			return powerUps;
		}
	}
}
