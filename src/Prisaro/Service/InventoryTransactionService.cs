using System.Collections.Generic;
using Json.Parser;
using Ownion.Service;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Service
{
	public class InventoryTransactionService : AbstractService
	{
		private static readonly string ITEM_ID = "item_id";
		private static readonly string TRANSACTION_ID = "transaction_id";
		private static readonly string PRICE = "price";
		private static readonly string CURRENCY = "currency";

		private StoreModel _storeModel;
		private InventoryModel _inventoryModel;
		private UserModel _userModel;
		private TimedPackModel _timedPackModel;
		private NetworkService _networkService;

		public InventoryTransactionService()
		{
			ChangeUpdateMode(ServiceUpdateMode.NONE);
		}

		public override void Start()
		{
			_storeModel = GetModel<StoreModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_userModel = GetModel<UserModel>();
			_timedPackModel = GetModel<TimedPackModel>();
			_networkService = GetService<NetworkService>();
		}

		public void PrepareInventoryTransaction()
		{
			_storeModel.areStoreItemsLocked = true;
		}

		public void ComputeInventoryTransaction(InventoryTransaction transaction)
		{
			string identifier = transaction.product.product.m_productIdentifier;
			if (_timedPackModel != null && _timedPackModel.currentPlayerTimedPack != null && _timedPackModel.GetTimedPackById(_timedPackModel.currentPlayerTimedPack.timedPackId).identifier == identifier)
			{
				_timedPackModel.purchased.Bind(TimedPackPurchasedHandler);
				Dispatcher.Dispatch(new TimedPackEvent(TimedPackEvent.PURCHASE, transaction));
			}
			else if (identifier == ScratchTicketModel.IAP_IDENTIFIER)
			{
				Dispatcher.Dispatch(new ScratchTicketEvent(ScratchTicketEvent.PURCHASE, true, false, transaction));
			}
			else
			{
				foreach (StoreItem storeItem in _storeModel.storeItems.Values)
				{
					if (storeItem.identifier == identifier)
					{
						PurchaseStoreItem(storeItem.itemId, transaction);
					}
				}
			}
		}

		public void ReleaseInventoryTransaction(bool success)
		{
			EndTransaction();
			Dispatcher.Dispatch(new InAppPurchaseEvent(InAppPurchaseEvent.SHOW_IAP_INFORMATION, true));
		}

		public void CancelInventoryTransaction(bool canceled)
		{
			EndTransaction();
			Dispatcher.Dispatch(new InAppPurchaseEvent(InAppPurchaseEvent.SHOW_IAP_INFORMATION, false, canceled));
		}

		// What the server is told of a paid transaction, with what it buys.
		public static Dictionary<string, string> Parameters(InventoryTransaction transaction)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters[TRANSACTION_ID] = transaction.id;
			parameters[PRICE] = transaction.price.ToString();
			parameters[CURRENCY] = transaction.currency;
			return parameters;
		}

		private void PurchaseStoreItem(uint itemId, InventoryTransaction transaction)
		{
			Dictionary<string, string> parameters = Parameters(transaction);
			parameters[ITEM_ID] = itemId.ToString();
			_networkService.SendRequest(NetworkRouteName.SHOPITEM_PURCHASEINAPP, new object[] { _userModel.playerId }, parameters,
				json => StoreItemPurchasedHandler(itemId), null, string.Empty);
		}

		private void StoreItemPurchasedHandler(uint itemId)
		{
			if (_inventoryModel.GetItemPack(itemId) != null)
			{
				_inventoryModel.countOfPackWaitingToBeConsumed++;
			}
			_inventoryModel.AddPlayerItem(itemId, SourceType.SHOP, 1);
			GetService<MSDKPrimaryStoreService>().ConsumeTransaction();
		}

		private void TimedPackPurchasedHandler(bool purchased)
		{
			_timedPackModel.purchased.Unbind(TimedPackPurchasedHandler);
			GetService<MSDKPrimaryStoreService>().ConsumeTransaction();
		}

		private void EndTransaction()
		{
			_storeModel.areStoreItemsLocked = false;
			Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.ENABLE_ITEM_TRADING));
		}
	}
}
