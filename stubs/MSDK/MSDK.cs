// Stand-in for the maker's mobile SDK (not its code): written from the game's calls.
public static partial class MSDK
{
	/// <summary>A user of a social network.</summary>
	public class msdk_UserInfo
	{
	}

	/// <summary>The outcome of an SDK call.</summary>
	public class msdk_Result
	{
	}
}
