using System;
using Ownion.Service;
using Prisaro.Type;
using Signal;

namespace Prisaro.Service
{
	/// <summary>
	/// The game's wrapper of the platform's store (the SDK's primary store), where items are bought for real
	/// money. It opens the store, gives the store's product of an identifier, and starts purchases. The game's
	/// handlers given to Initialize are told of a purchase paid (compute), finished (release) or cancelled
	/// (cancel); consumed, released and canceled tell the listeners the same. The SDK holds no product and
	/// starts no purchase: BuyItem reports each purchase as cancelled, and no purchase is ever paid, consumed
	/// or released.
	/// </summary>
	public class MSDKPrimaryStoreService : AbstractService
	{
		/// <summary>Loading screen token: the platform's store opening.</summary>
		public static readonly object externalLoading = new object();

		private Action<InventoryTransaction> _computeInventoryTransaction;
		private Action<bool> _releaseInventoryTransaction;
		private Action<bool> _cancelInventoryTransaction;
		private Signal<InventoryTransaction> _consumed = new Signal<InventoryTransaction>();
		private Signal<bool> _released = new Signal<bool>();
		private Signal<bool> _canceled = new Signal<bool>();

		public MSDKPrimaryStoreService()
		{
			ChangeUpdateMode(ServiceUpdateMode.NONE);
		}

		/// <summary>A purchase paid: its transaction, once the game has given what was bought.</summary>
		public Signal<InventoryTransaction> consumed
		{
			get { return _consumed; }
		}

		/// <summary>A purchase over on the store's side, true when it succeeded.</summary>
		public Signal<bool> released
		{
			get { return _released; }
		}

		/// <summary>A purchase cancelled (by the player or because the store couldn't start it).</summary>
		public Signal<bool> canceled
		{
			get { return _canceled; }
		}

		/// <summary>
		/// The store's product of the identifier, null when the store doesn't know it. (allowRetry: whether the
		/// caller may wait for a store still loading its products; the SDK's store answers at once.)
		/// </summary>
		public static MSDKPrimaryStoreItem GetPrimaryStoreItem(string identifier, bool allowRetry)
		{
			MSDK.msdk_PrimaryStoreItem item = MSDK.PrimaryStore_GetItem(identifier);
			return item != null ? new MSDKPrimaryStoreItem(item) : null;
		}

		/// <summary>
		/// Opens the store; onInitialized is told whether it opened. The three handlers are the game's side of a
		/// purchase: paid (give what was bought), over (success), cancelled.
		/// </summary>
		public void Initialize(Action<bool> onInitialized, Action<InventoryTransaction> computeInventoryTransaction, Action<bool> releaseInventoryTransaction, Action<bool> cancelInventoryTransaction)
		{
			_computeInventoryTransaction = computeInventoryTransaction;
			_releaseInventoryTransaction = releaseInventoryTransaction;
			_cancelInventoryTransaction = cancelInventoryTransaction;

			MSDK.PrimaryStore_Initialize(delegate(MSDK.msdk_Result result)
			{
				if (onInitialized != null)
				{
					onInitialized(result.status == MSDK.msdk_Status.MSDK_SUCCESS);
				}
			});
		}

		/// <summary>
		/// Starts buying the product of the identifier; false when the store couldn't start the purchase, which
		/// is then reported cancelled.
		/// </summary>
		public bool BuyItem(string identifier)
		{
			bool started = MSDK.PrimaryStore_BuyItem(identifier) == MSDK.MSDK_TRUE;
			if (!started)
			{
				CancelTransaction();
			}
			return started;
		}

		private void CancelTransaction()
		{
			if (_cancelInventoryTransaction != null)
			{
				_cancelInventoryTransaction(true);
			}
			_canceled.Execute(true);
		}

		public override void Destroy()
		{
			_consumed.Dispose();
			_released.Dispose();
			_canceled.Dispose();
		}
	}
}
