using System;
using Ownion.Service;
using Prisaro.Type;
using Signal;
using UIManager;

namespace Prisaro.Service
{
	public class MSDKPrimaryStoreService : AbstractService
	{
		public static readonly object externalLoading = new object();

		private Action<InventoryTransaction> _computeInventoryTransaction;
		private Action<bool> _releaseInventoryTransaction;
		private Action<bool> _cancelInventoryTransaction;
		private InventoryTransaction _transaction;
		private Signal<InventoryTransaction> _consumed = new Signal<InventoryTransaction>();
		private Signal<bool> _released = new Signal<bool>();
		private Signal<bool> _canceled = new Signal<bool>();

		public MSDKPrimaryStoreService()
		{
			ChangeUpdateMode(ServiceUpdateMode.NONE);
		}

		public Signal<InventoryTransaction> consumed
		{
			get { return _consumed; }
		}

		public Signal<bool> released
		{
			get { return _released; }
		}

		public Signal<bool> canceled
		{
			get { return _canceled; }
		}

		public static MSDKPrimaryStoreItem GetPrimaryStoreItem(string identifier, bool allowRetry)
		{
			MSDK.msdk_PrimaryStoreItem item = MSDK.PrimaryStore_GetItem(identifier);
			return item != null ? new MSDKPrimaryStoreItem(item) : null;
		}

		public void Initialize(Action<bool> onInitialized, Action<InventoryTransaction> computeInventoryTransaction, Action<bool> releaseInventoryTransaction, Action<bool> cancelInventoryTransaction)
		{
			_computeInventoryTransaction = computeInventoryTransaction;
			_releaseInventoryTransaction = releaseInventoryTransaction;
			_cancelInventoryTransaction = cancelInventoryTransaction;

			MSDK.PrimaryStore_Initialize(result =>
			{
				if (onInitialized != null)
				{
					onInitialized(result.status == MSDK.msdk_Status.MSDK_SUCCESS);
				}
			}, TransactionPaidHandler);
		}

		// While a transaction runs, the LOADING popup shows over the popups; it hides once the transaction is over.
		public bool BuyItem(string identifier)
		{
			PopupManager.instance.GetView(PopupId.LOADING_POPUP).Show();
			bool started = MSDK.PrimaryStore_BuyItem(identifier) == MSDK.MSDK_TRUE;
			if (!started)
			{
				CancelTransaction();
			}
			return started;
		}

		// A paid transaction is consumed once the server has given what it buys.
		public void ConsumeTransaction()
		{
			_consumed.Execute(_transaction);
			HideLoading();
			if (_releaseInventoryTransaction != null)
			{
				_releaseInventoryTransaction(true);
			}
			_released.Execute(true);
		}

		private void TransactionPaidHandler(MSDK.msdk_Transaction paid)
		{
			_transaction = new InventoryTransaction(paid, System.Guid.NewGuid().ToString(), paid.product.m_price, paid.product.m_currencyCode);
			if (_computeInventoryTransaction != null)
			{
				_computeInventoryTransaction(_transaction);
			}
		}

		private void CancelTransaction()
		{
			_canceled.Execute(true);
			HideLoading();
			if (_cancelInventoryTransaction != null)
			{
				_cancelInventoryTransaction(true);
			}
		}

		private static void HideLoading()
		{
			PopupManager.instance.GetView(PopupId.LOADING_POPUP).Hide();
			PopupManager.instance.popupHidden.Execute(PopupId.LOADING_POPUP);
		}

		public override void Destroy()
		{
			_consumed.Dispose();
			_released.Dispose();
			_canceled.Dispose();
		}
	}
}
