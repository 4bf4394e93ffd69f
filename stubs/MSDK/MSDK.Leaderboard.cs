// Stand-in for the maker's mobile SDK (not its code): its leaderboards. They are reachable and hold no
// score: a scores request answers at once, successfully, with an empty list.
public static partial class MSDK
{
	public class msdk_LeaderboardScore
	{
		public int rank;
	}

	public delegate void msdk_LeaderboardCallback(string leaderboardKey, msdk_Result result, msdk_LeaderboardScore[] scores);

	public static int Leaderboard_IsAvailable()
	{
		return MSDK_TRUE;
	}

	public static void Leaderboard_GetScores(string leaderboardKey, msdk_LeaderboardCallback callback)
	{
		callback(leaderboardKey, new msdk_Result(msdk_Status.MSDK_SUCCESS), new msdk_LeaderboardScore[0]);
	}
}
