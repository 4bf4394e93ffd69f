// Stand-in for the maker's mobile SDK (not its code): written from the game's calls. The SDK's C-style entry
// points are static methods of MSDK, grouped by area in the partial files beside this one.
public static partial class MSDK
{
	public const int MSDK_TRUE = 1;

	public const int MSDK_FALSE = 0;

	public enum msdk_Status
	{
		MSDK_SUCCESS = 0,
		MSDK_FAILURE = 1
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
}
