using Ownion.Service;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Service
{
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

		public void PrepareInventoryTransaction()
		{
			_storeModel.areStoreItemsLocked = true;
		}

		public void ComputeInventoryTransaction(InventoryTransaction transaction)
		{
			Dispatcher.Dispatch(new InAppPurchaseEvent(InAppPurchaseEvent.SHOW_IAP_INFORMATION, true));
		}

		public void ReleaseInventoryTransaction(bool success)
		{
			EndTransaction();
		}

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
