// Stand-in for the maker's mobile SDK (not its code): the platform's store of real-money products (the
// "primary store"). The store opens with no product in it: it knows no product and no purchase starts, so
// nothing is ever paid.
public static partial class MSDK
{
	/// <summary>A product of the platform's store, as the store sells it.</summary>
	public class msdk_StorePack
	{
		public string m_productIdentifier;

		public float m_price;

		public string m_formattedPrice;
	}

	/// <summary>A game item sold on the platform's store.</summary>
	public class msdk_PrimaryStoreItem
	{
		public uint itemId;

		public msdk_StorePack storePack;
	}

	/// <summary>A purchase on the platform's store.</summary>
	public class msdk_Transaction
	{
		public msdk_StorePack product;
	}

	/// <summary>Called when the store has opened.</summary>
	public delegate void msdk_PrimaryStoreCallback(msdk_Result result);

	/// <summary>Opens the store: the callback is called at once with success (the store holds no product).</summary>
	public static void PrimaryStore_Initialize(msdk_PrimaryStoreCallback callback)
	{
		callback(new msdk_Result(msdk_Status.MSDK_SUCCESS));
	}

	/// <summary>The store's item for the product: none, the store holds no product.</summary>
	public static msdk_PrimaryStoreItem PrimaryStore_GetItem(string productIdentifier)
	{
		return null;
	}

	/// <summary>Starts buying the product: MSDK_FALSE, no purchase starts.</summary>
	public static int PrimaryStore_BuyItem(string productIdentifier)
	{
		return MSDK_FALSE;
	}
}
