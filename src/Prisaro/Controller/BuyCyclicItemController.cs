/*
 * Buys the item in one slot of the cyclic store. Execute takes the StoreEvent, locks the store
 * items and sends the slot index to the purchase route. The success handler then applies the
 * server's currency totals, grants the item and marks the slot unavailable. The _evt field also
 * guards against overlapping requests: a second Execute while a request is pending does nothing
 * until the handler clears it.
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
	public class BuyCyclicItemController : AbstractController
	{ 
		private NetworkService _networkService;

		private CurrencyModel _currencyModel;

		private InventoryModel _inventoryModel;

		private StoreModel _storeModel;

		private UserModel _userModel;

		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		private StoreEvent _evt;

		public BuyCyclicItemController()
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
			// Null means no purchase is pending; a non-null event skips the request, so only one
			// purchase runs at a time.
			if (_evt == null)
			{
				_evt = GetEvent<StoreEvent>();

				_storeModel.areStoreItemsLocked = true;

				// The server identifies the item by its slot index, sent as a string.
				_parameters["index"] = _evt.slotId.ToString();

				_networkService.SendRequest(NetworkRouteName.SHOPITEM_PURCHASECYCLIC, new object[] { _userModel.playerId }, _parameters, PurchaseCyclicItemSuccessHandler, null, string.Empty);
			}
		}

		private void PurchaseCyclicItemSuccessHandler(JSON resultJSON)
		{
			// Currency totals are replaced with the server's values, not adjusted locally.
			_currencyModel.SetSoftCurrency(resultJSON.ToInt(CurrencyModel.SOFT_CURRENCY), SourceType.SHOP);
			_currencyModel.SetHardCurrency(resultJSON.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.SHOP);

			// The bought item is found by the same slot index that was sent, so this relies on
			// cyclicStoreItems keeping its order between request and reply.
			StoreItem item = _storeModel.cyclicStoreItems[_evt.slotId];

			// A pack raises the pending-pack counter, which keeps trading disabled and the store
			// locked below.
			if (_inventoryModel.GetItemPack(item.itemId) != null)
			{
				_inventoryModel.countOfPackWaitingToBeConsumed++;
			}

			_inventoryModel.AddPlayerItem(item.itemId, SourceType.SHOP, 1);

			item.isAvailable = false;

			// When last pack is bought enable inventory
			if(_inventoryModel.countOfPackWaitingToBeConsumed == 0) {
				// Trading is re-enabled and the store unlocked only when no packs are waiting;
				// otherwise the store stays locked after this purchase.
				Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.ENABLE_ITEM_TRADING));

				_storeModel.areStoreItemsLocked = false;
			}

			_storeModel.cyclicItemBought.Execute(item.itemId);
			// The event is passed down only after the models are updated, and _evt is then cleared
			// to allow the next purchase.
			this.Dispatcher.BroadcastDown(_evt);
			_evt = null;
		}
	}
}
