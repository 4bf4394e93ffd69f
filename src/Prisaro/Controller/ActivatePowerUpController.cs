using Ownion.Controller;
using Ownion.Event;
using Ownion.Type;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class ActivatePowerUpController : AbstractController
	{
		private PowerUpModel _powerUpModel;
		private InventoryModel _inventoryModel;
		private PlayerModel _playerModel;
		private UserModel _userModel;
		private NetworkService _networkService;

		public override void CreationComplete()
		{
			_powerUpModel = GetModel<PowerUpModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_playerModel = GetModel<PlayerModel>();
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			PowerUpModel.POWER_UP_TYPE powerUp = GetEvent<MVCEvent<PowerUpModel.POWER_UP_TYPE>>().content;

			uint itemId = PowerUpModel.POWER_UP_IDS[powerUp];
			if (_inventoryModel.GetItemQuantity(itemId) > 0)
			{
				_inventoryModel.RemovePlayerItem(itemId);
				_networkService.SendRequest(NetworkRouteName.PLAYER_ITEM_CONSUME, new object[] { _userModel.playerId, itemId });
			}

			if (_powerUpModel.isInActivity)
			{
				int slot = powerUp == _powerUpModel.powerUpOne ? 0 : (powerUp == _powerUpModel.powerUpTwo ? 1 : -1);
				if (slot >= 0 && slot < _powerUpModel.activityPowerUpQuantities.Count && _powerUpModel.activityPowerUpQuantities[slot] > 0)
				{
					_powerUpModel.activityPowerUpQuantities[slot]--;
				}
			}
			else
			{
				Dispatcher.Dispatch(new PowerUpEvent(PowerUpEvent.CHANGE_POWER_UPS, null));
			}

			if (powerUp == PowerUpModel.POWER_UP_TYPE.BOOSTER)
			{
				_playerModel.isInBoosterMode = true;
				_playerModel.targetSpeed = _playerModel.speedArray[_playerModel.speedIndex] * PowerUpModel.BOOSTER_POWER;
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
