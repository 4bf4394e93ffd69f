/*
 * Buys a batch of items in one request. Execute takes the PlayerItemEvent, locks the store and
 * sends the serialized item ids plus a tutorial flag. On success, both currency totals are
 * replaced, each item is granted and power-ups are refreshed. As with the cyclic purchase, _evt
 * blocks a second request while one is pending, and either handler clears it. The error handler
 * always re-enables trading and unlocks the store, while success does so only when no packs are
 * waiting to be consumed.
 */
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Service;
using Prisaro.Model;
using Json.Parser;
using System.Collections.Generic;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Signal.Core;


namespace Prisaro.Controller
{
	public class BuyItemController : AbstractController
	{ 
		private NetworkService _networkService;

		private CurrencyModel _currencyModel;

		private InventoryModel _inventoryModel;

		private StoreModel _storeModel;

		private UserModel _userModel;

		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		private PlayerItemEvent _evt;

		public BuyItemController()
		{
		
		}

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_currencyModel = GetModel<CurrencyModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_storeModel = GetModel<StoreModel>();
			_userModel = GetModel<UserModel>();
		}

		public override void Reset()
		{
		
		}

		public override void Execute()
		{
			if (_evt == null)
			{
				_evt = GetEvent<PlayerItemEvent>();

				_storeModel.areStoreItemsLocked = true;

				_parameters["item_ids"] = _evt.serializedItems;
				// The flag is encoded as "1" or "0".
				_parameters["tutorial"] = _evt.isTutorial ? "1" : "0";

				_networkService.SendRequest(NetworkRouteName.SHOPITEM_PURCHASE, new object[] { _userModel.playerId }, _parameters, PurchaseItemSuccessHandler, PurchaseItemErrorHandler, string.Empty);
			}

			// This broadcast runs on every Execute, including when a purchase is already pending
			// and no request is sent.
			Dispatcher.BroadcastDown(evt);
		}

		private void PurchaseItemSuccessHandler(JSON resultJSON)
		{
			_currencyModel.SetSoftCurrency(resultJSON.ToInt(CurrencyModel.SOFT_CURRENCY), SourceType.SHOP);
			_currencyModel.SetHardCurrency(resultJSON.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.SHOP);

			// Each entry is granted with quantity 1, so an id listed twice is added twice and, if
			// it is a pack, counted twice as pending.
			for (int i = 0; i < _evt.items.Count; i++)
			{
				if(_inventoryModel.GetItemPack(_evt.items[i]) != null)
				{
					_inventoryModel.countOfPackWaitingToBeConsumed++;
				}

				_inventoryModel.AddPlayerItem(_evt.items[i], SourceType.SHOP, 1);
			}
			// Power-ups are refreshed once, after all items are added, with no payload.
			Dispatcher.Dispatch(new PowerUpEvent(PowerUpEvent.CHANGE_POWER_UPS, null));

			// When last pack is bought enable inventory
			if(_inventoryModel.countOfPackWaitingToBeConsumed == 0) {
				Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.ENABLE_ITEM_TRADING));

				_storeModel.areStoreItemsLocked = false;
			}

			_evt = null;
		}

		private void PurchaseItemErrorHandler(bool error)
		{
			// Failure skips the pending-pack check and unlocks the store unconditionally.
			Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.ENABLE_ITEM_TRADING));
			_storeModel.areStoreItemsLocked = false;
			_evt = null;
		}
	}
}
