using Ownion.Service;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Service
{
	/// <summary>
	/// The game's side of a real money purchase on the platform's store: the store is locked while the
	/// purchase is under way; a paid purchase is told to the player; a finished or cancelled one unlocks the
	/// store and item trading again (a cancelled one is told to the player).
	/// </summary>
	public class InventoryTransactionService : AbstractService
	{
		private StoreModel _storeModel;

		public InventoryTransactionService()
		{
			ChangeUpdateMode(ServiceUpdateMode.NONE);
		}

		public override void Start()
		{
			_storeModel = GetModel<StoreModel>();
		}

		/// <summary>A purchase starts: the store is locked until it ends.</summary>
		public void PrepareInventoryTransaction()
		{
			_storeModel.areStoreItemsLocked = true;
		}

		/// <summary>A purchase paid: the player is told it succeeded.</summary>
		public void ComputeInventoryTransaction(InventoryTransaction transaction)
		{
			Dispatcher.Dispatch(new InAppPurchaseEvent(InAppPurchaseEvent.SHOW_IAP_INFORMATION, true));
		}

		/// <summary>A purchase over: the store and item trading are unlocked.</summary>
		public void ReleaseInventoryTransaction(bool success)
		{
			EndTransaction();
		}

		/// <summary>A purchase cancelled: the store and item trading are unlocked, the player is told.</summary>
		public void CancelInventoryTransaction(bool canceled)
		{
			EndTransaction();
			Dispatcher.Dispatch(new InAppPurchaseEvent(InAppPurchaseEvent.SHOW_IAP_INFORMATION, false, canceled));
		}

		private void EndTransaction()
		{
			_storeModel.areStoreItemsLocked = false;
			Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.ENABLE_ITEM_TRADING));
		}
	}
}
