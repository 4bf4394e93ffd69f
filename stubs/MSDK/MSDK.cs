// Stand-in for the maker's mobile SDK (not its code): written from the game's calls. The SDK's C-style entry
// points are static methods of MSDK: analytics, the device and its registration as a guest, notifications, the
// store (its products read from its own data file, Products.json beside this one) and the social networks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

public static class MSDK
{
	public const int MSDK_TRUE = 1;

	public const int MSDK_FALSE = 0;

	public enum msdk_Status
	{
		MSDK_SUCCESS,
		MSDK_FAILURE
	}

	public class msdk_Result
	{
		public msdk_Status status;

		public msdk_Result(msdk_Status status)
		{
			this.status = status;
		}
	}

	public static msdk_Status msdk_StatusInit()
	{
		return msdk_Status.MSDK_SUCCESS;
	}

	public enum msdk_Service
	{
		MDSCORE_SERVICE_NONE,
		MDSCORE_SERVICE_FLURRY
	}

	public static void Analytics_AddEventParameter(string eventId, string key, string value)
	{
	}

	public static void Analytics_AddEventParameterInt(string eventId, string key, int value)
	{
	}

	public static void Analytics_AddEventParameterFloat(string eventId, string key, float value)
	{
	}

	public static void Analytics_SendEventOnService(string eventId, bool timed, msdk_Service service)
	{
	}

	private static string _deviceId;

	public delegate void msdk_RegistrationCallback(msdk_Result result, msdk_UserInfo userInfo);

	public static string DeviceCountryCode()
	{
		return RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}

	private static string DeviceId()
	{
		if (_deviceId == null)
		{
			_deviceId = Guid.NewGuid().ToString("N");
		}
		return _deviceId;
	}

	public static void Registration_Register(msdk_RegistrationCallback callback)
	{
		msdk_UserInfo guest = new msdk_UserInfo();
		guest.userId = DeviceId();
		callback(new msdk_Result(msdk_Status.MSDK_SUCCESS), guest);
	}

	public static void Registration_Unregister()
	{
		_deviceId = null;
	}

	public delegate void msdk_NotificationCallback(string notification, int index);

	public static void Notification_RegisterCallback(msdk_NotificationCallback callback)
	{
	}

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
		JObject store;
		using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Products"))
		using (StreamReader reader = new StreamReader(stream))
		{
			store = JObject.Parse(reader.ReadToEnd());
		}
		_primaryStoreItems.Clear();
		foreach (JToken product in store["products"])
		{
			msdk_PrimaryStoreItem item = new msdk_PrimaryStoreItem();
			item.itemId = product.Value<uint>("item_id");
			item.storePack = new msdk_StorePack();
			item.storePack.m_productIdentifier = (string)product["identifier"];
			item.storePack.m_price = (float)product["price"];
			item.storePack.m_currencyCode = (string)store["currency"];
			item.storePack.m_formattedPrice = item.storePack.m_price.ToString("0.00", CultureInfo.InvariantCulture) + " " + item.storePack.m_currencyCode;
			_primaryStoreItems[item.storePack.m_productIdentifier] = item;
		}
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

	public static void PrimaryStore_SetPaid(string productIdentifier)
	{
		_paidProductIdentifier = productIdentifier;
	}

	public enum msdk_NetworkId
	{
		MSDK_NID_FACEBOOK,
		MSDK_NID_GOOGLE,
		MSDK_NID_GAMECENTER,
		Facebook = MSDK_NID_FACEBOOK
	}

	public class msdk_UserInfo
	{
		public string userId;
	}

	public delegate void msdk_SocialConnectionCallback(msdk_NetworkId networkId, msdk_Result result, msdk_UserInfo userInfo);

	public static int SocialConnection_IsConnected(msdk_NetworkId networkId)
	{
		return MSDK_FALSE;
	}

	public static msdk_UserInfo SocialConnection_GetInfo(msdk_NetworkId networkId)
	{
		msdk_UserInfo userInfo = new msdk_UserInfo();
		userInfo.userId = string.Empty;
		return userInfo;
	}

	public static void SocialConnection_Connect(msdk_NetworkId networkId, msdk_SocialConnectionCallback callback)
	{
		callback(networkId, new msdk_Result(msdk_Status.MSDK_FAILURE), null);
	}

	public static void SocialConnection_Logout(msdk_NetworkId networkId)
	{
	}
}
