// Stand-in for the maker's mobile SDK (not its code): sharing on the social networks. Nothing is shared: the
// callback is called at once with a failure.
public static partial class MSDK
{
	/// <summary>Called when the sharing ends.</summary>
	public delegate void msdk_ShareCallback(msdk_Result result);

	/// <summary>Shares the text on the network: nothing is shared, the callback answers failure at once.</summary>
	public static void SocialShare_Share(msdk_NetworkId networkId, string text, msdk_ShareCallback callback)
	{
		callback(new msdk_Result(msdk_Status.MSDK_FAILURE));
	}
}
