using Ownion.Controller;
using Ownion.Event;
using Ownion.Type;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ActivatePowerUpController : AbstractController
	{
		private PowerUpModel _powerUpModel;
		private InventoryModel _inventoryModel;

		public override void CreationComplete()
		{
			_powerUpModel = GetModel<PowerUpModel>();
			_inventoryModel = GetModel<InventoryModel>();
		}

		public override void Execute()
		{
			PowerUpModel.POWER_UP_TYPE powerUp = GetEvent<MVCEvent<PowerUpModel.POWER_UP_TYPE>>().content;

			uint itemId = PowerUpModel.POWER_UP_IDS[powerUp];
			if (_inventoryModel.GetItemQuantity(itemId) > 0)
			{
				_inventoryModel.RemovePlayerItem(itemId);
			}

			if (_powerUpModel.isInActivity)
			{
				int slot = powerUp == _powerUpModel.powerUpOne ? 0 : (powerUp == _powerUpModel.powerUpTwo ? 1 : -1);
				if (slot >= 0 && slot < _powerUpModel.activityPowerUpQuantities.Count && _powerUpModel.activityPowerUpQuantities[slot] > 0)
				{
					_powerUpModel.activityPowerUpQuantities[slot]--;
				}
			}

			if (powerUp == PowerUpModel.POWER_UP_TYPE.BOOSTER)
			{
				Timer boosterTimer = new Timer(PowerUpModel.BOOSTER_DURATION, false);
				boosterTimer.stopped.Bind(BoosterEndedHandler);
				boosterTimer.Start();
			}
			Dispatcher.BroadcastDown(evt);
		}

		private void BoosterEndedHandler(Timer timer)
		{
			timer.Dispose();
			Dispatcher.Dispatch(new MVCEvent<PowerUpModel.POWER_UP_TYPE>(PowerUpEvent.DEACTIVATE_POWER_UP, PowerUpModel.POWER_UP_TYPE.BOOSTER));
		}
	}
}
