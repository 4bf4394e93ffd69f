// Stand-in for the maker's mobile SDK (not its code): the platform's store of real-money products (the
// "primary store"). The store opens with no product in it: it knows no product and no purchase starts, so
// nothing is ever paid.
public static partial class MSDK
{
	public class msdk_StorePack
	{
		public string m_productIdentifier;

		public float m_price;

		public string m_formattedPrice;
	}

	public class msdk_PrimaryStoreItem
	{
		public uint itemId;

		public msdk_StorePack storePack;
	}

	public class msdk_Transaction
	{
		public msdk_StorePack product;
	}

	public delegate void msdk_PrimaryStoreCallback(msdk_Result result);

	public static void PrimaryStore_Initialize(msdk_PrimaryStoreCallback callback)
	{
		callback(new msdk_Result(msdk_Status.MSDK_SUCCESS));
	}

	public static msdk_PrimaryStoreItem PrimaryStore_GetItem(string productIdentifier)
	{
		return null;
	}

	public static int PrimaryStore_BuyItem(string productIdentifier)
	{
		return MSDK_FALSE;
	}
}
