namespace Prisaro.Type
{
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
