// Stand-in for the maker's mobile SDK (not its code): its leaderboards. They are reachable and hold no
// score: a scores request answers at once, successfully, with an empty list.
public static partial class MSDK
{
	/// <summary>A score of a leaderboard: the user, the score and its rank.</summary>
	public class msdk_LeaderboardScore
	{
		public string userId;
		public string userName;
		public long score;
		public int rank;
	}

	/// <summary>Called when a scores request ends: the leaderboard, the result, and the scores on success.</summary>
	public delegate void msdk_LeaderboardCallback(string leaderboardKey, msdk_Result result, msdk_LeaderboardScore[] scores);

	/// <summary>Whether the leaderboards can be reached: MSDK_TRUE or MSDK_FALSE. Always reachable here.</summary>
	public static int Leaderboard_IsAvailable()
	{
		return MSDK_TRUE;
	}

	/// <summary>Asks for the scores of a leaderboard: the callback is called at once with no score.</summary>
	public static void Leaderboard_GetScores(string leaderboardKey, msdk_LeaderboardCallback callback)
	{
		callback(leaderboardKey, new msdk_Result(msdk_Status.MSDK_SUCCESS), new msdk_LeaderboardScore[0]);
	}
}
