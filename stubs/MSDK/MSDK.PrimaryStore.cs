// Stand-in for the maker's mobile SDK (not its code): the platform's store of real-money products (the
// "primary store"). The store opens with no product in it and no purchase is paid: a purchase asked is refused,
// unless a test's own call has listed the product (PrimaryStore_AddItem) and set that one purchase paid
// (PrimaryStore_SetPaid); then the purchase completes at once with its transaction.
using System.Collections.Generic;

public static partial class MSDK
{
	public class msdk_StorePack
	{
		public string m_productIdentifier;

		public float m_price;

		public string m_formattedPrice;

		public string m_currencyCode;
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

	public delegate void msdk_TransactionCallback(msdk_Transaction transaction);

	private static readonly Dictionary<string, msdk_PrimaryStoreItem> _primaryStoreItems = new Dictionary<string, msdk_PrimaryStoreItem>();
	private static string _paidProductIdentifier;
	private static msdk_TransactionCallback _transactionCallback;

	public static void PrimaryStore_Initialize(msdk_PrimaryStoreCallback callback, msdk_TransactionCallback transactionCallback)
	{
		_transactionCallback = transactionCallback;
		callback(new msdk_Result(msdk_Status.MSDK_SUCCESS));
	}

	public static msdk_PrimaryStoreItem PrimaryStore_GetItem(string productIdentifier)
	{
		msdk_PrimaryStoreItem item;
		_primaryStoreItems.TryGetValue(productIdentifier, out item);
		return item;
	}

	public static int PrimaryStore_BuyItem(string productIdentifier)
	{
		msdk_PrimaryStoreItem item = PrimaryStore_GetItem(productIdentifier);
		if (item == null || productIdentifier != _paidProductIdentifier)
		{
			return MSDK_FALSE;
		}
		_paidProductIdentifier = null;
		msdk_Transaction transaction = new msdk_Transaction();
		transaction.product = item.storePack;
		_transactionCallback(transaction);
		return MSDK_TRUE;
	}

	public static void PrimaryStore_AddItem(msdk_PrimaryStoreItem item)
	{
		_primaryStoreItems[item.storePack.m_productIdentifier] = item;
	}

	public static void PrimaryStore_SetPaid(string productIdentifier)
	{
		_paidProductIdentifier = productIdentifier;
	}
}
