namespace Prisaro.Type
{
	/// <summary>
	/// A product of the platform's store as the game knows it: the store's item (its game item id and pack).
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
