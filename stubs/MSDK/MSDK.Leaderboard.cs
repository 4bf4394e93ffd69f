// Stand-in for the maker's mobile SDK (not its code): the leaderboards. They hold no score: a request for
// scores is answered at once, with success and an empty list.
using System.Collections.Generic;

public static partial class MSDK
{
	/// <summary>A player's score on a leaderboard.</summary>
	public class msdk_LeaderboardScore
	{
		public string userId;

		public int rank;

		public long score;
	}

	/// <summary>Called with the scores asked for.</summary>
	public delegate void msdk_LeaderboardCallback(string leaderboardKey, msdk_Result result, List<msdk_LeaderboardScore> scores);

	/// <summary>Asks for the scores of a leaderboard: the callback is called at once, with no score.</summary>
	public static void Leaderboard_GetScores(string leaderboardKey, msdk_LeaderboardCallback callback)
	{
		callback(leaderboardKey, new msdk_Result(msdk_Status.MSDK_SUCCESS), new List<msdk_LeaderboardScore>());
	}
}
