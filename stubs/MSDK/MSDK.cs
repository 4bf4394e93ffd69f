// Stand-in for the maker's mobile SDK (not its code): written from the game's calls. The SDK's C-style entry
// points are static methods of MSDK, grouped by area in the partial files beside this one.
public static partial class MSDK
{
	/// <summary>What the SDK's yes/no answers hold when the answer is yes.</summary>
	public const int MSDK_TRUE = 1;

	/// <summary>What the SDK's yes/no answers hold when the answer is no.</summary>
	public const int MSDK_FALSE = 0;

	/// <summary>The outcome of an SDK call.</summary>
	public enum msdk_Status
	{
		MSDK_SUCCESS = 0,
		MSDK_FAILURE = 1
	}

	/// <summary>The outcome of an SDK call, handed to the callbacks.</summary>
	public class msdk_Result
	{
		public msdk_Status status;

		public msdk_Result(msdk_Status status)
		{
			this.status = status;
		}
	}

	/// <summary>
	/// State of the SDK's start-up. The stand-in has nothing to start: it is ready at once.
	/// </summary>
	public static msdk_Status msdk_StatusInit()
	{
		return msdk_Status.MSDK_SUCCESS;
	}
}
