namespace Prisaro.Type
{
	/// <summary>
	/// A game item as the platform's store sells it: item holds the store's product and the game item's id.
	/// </summary>
	public class MSDKPrimaryStoreItem
	{
		private MSDK.msdk_PrimaryStoreItem _item;

		public MSDKPrimaryStoreItem(MSDK.msdk_PrimaryStoreItem item)
		{
			_item = item;
		}

		public MSDK.msdk_PrimaryStoreItem item
		{
			get { return _item; }
		}
	}
}
