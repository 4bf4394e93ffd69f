using Ownion.Service;
using Prisaro.Type;
using Signal;

namespace Prisaro.Service
{
	/// <summary>
	/// The platform's store of real-money products, through the maker's SDK: GetPrimaryStoreItem finds a product,
	/// consumed tells each purchase the store has delivered.
	/// </summary>
	public class MSDKPrimaryStoreService : AbstractService
	{
		private Signal<InventoryTransaction> _consumed = new Signal<InventoryTransaction>();

		public Signal<InventoryTransaction> consumed
		{
			get { return _consumed; }
		}

		/// <summary>The store's item for the product, or null if the store doesn't hold it (allowRetry: whether the
		/// caller may ask again later; the store answers from what it holds either way).</summary>
		public static MSDKPrimaryStoreItem GetPrimaryStoreItem(string productIdentifier, bool allowRetry)
		{
			MSDK.msdk_PrimaryStoreItem item = MSDK.PrimaryStore_GetItem(productIdentifier);
			return item != null ? new MSDKPrimaryStoreItem(item) : null;
		}

		public override void Destroy()
		{
			_consumed.Dispose();
		}
	}
}
