// Stand-in for the maker's mobile SDK (not its code): connections to the social networks (Facebook, and the
// "mobile networks" Google Play and Game Center). None is ever connected: a connect call fails at once
// through its callback, and the other calls answer "not connected".
public static partial class MSDK
{
	/// <summary>The social networks the SDK connects to.</summary>
	public enum msdk_NetworkId
	{
		MSDK_NID_FACEBOOK = 1,
		MSDK_NID_GOOGLE = 2,
		MSDK_NID_GAMECENTER = 3,
		Facebook = MSDK_NID_FACEBOOK
	}

	/// <summary>A user of a social network.</summary>
	public class msdk_UserInfo
	{
		public string userId;
	}

	/// <summary>Called when a connection attempt ends: the result, and the user on success.</summary>
	public delegate void msdk_SocialConnectionCallback(msdk_NetworkId networkId, msdk_Result result, msdk_UserInfo userInfo);

	/// <summary>Whether the network is connected: MSDK_TRUE or MSDK_FALSE. Never connected here.</summary>
	public static int SocialConnection_IsConnected(msdk_NetworkId networkId)
	{
		return MSDK_FALSE;
	}

	/// <summary>The connected user of the network: a user with no id, as nobody is connected.</summary>
	public static msdk_UserInfo SocialConnection_GetInfo(msdk_NetworkId networkId)
	{
		msdk_UserInfo userInfo = new msdk_UserInfo();
		userInfo.userId = string.Empty;
		return userInfo;
	}

	/// <summary>Tries to connect to the network: the callback is called at once with a failure.</summary>
	public static void SocialConnection_Connect(msdk_NetworkId networkId, msdk_SocialConnectionCallback callback)
	{
		callback(networkId, new msdk_Result(msdk_Status.MSDK_FAILURE), null);
	}

	/// <summary>Disconnects from the network: nothing was connected.</summary>
	public static void SocialConnection_Logout(msdk_NetworkId networkId)
	{
	}
}
