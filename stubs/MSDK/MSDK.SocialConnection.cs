// Stand-in for the maker's mobile SDK (not its code): connections to the social networks (Facebook, and the
// "mobile networks" Google Play and Game Center). None is ever connected: a connect call fails at once
// through its callback, and the other calls answer "not connected".
public static partial class MSDK
{
	public enum msdk_NetworkId
	{
		MSDK_NID_FACEBOOK = 1,
		MSDK_NID_GOOGLE = 2,
		MSDK_NID_GAMECENTER = 3,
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
