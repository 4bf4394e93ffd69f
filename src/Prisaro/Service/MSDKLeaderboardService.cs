using System;
using System.Collections.Generic;
using Ownion.Service;
using Prisaro.Type;

namespace Prisaro.Service
{
	/// <summary>
	/// The leaderboards of the maker's mobile SDK as a service of the game: whether they can be reached, and the
	/// scores of a leaderboard (the SDK's leaderboards hold no score).
	/// </summary>
	public class MSDKLeaderboardService : AbstractService
	{
		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		/// <summary>Whether the SDK's leaderboards can be reached.</summary>
		public bool IsAvailable()
		{
			return MSDK.Leaderboard_IsAvailable() == MSDK.MSDK_TRUE;
		}

		/// <summary>Asks for the scores of a leaderboard; onScores gets them, by rank (none if the request fails).</summary>
		public void GetScores(string leaderboardKey, Action<List<LeaderboardScore>> onScores)
		{
			MSDK.Leaderboard_GetScores(leaderboardKey, delegate(string key, MSDK.msdk_Result result, MSDK.msdk_LeaderboardScore[] msdkScores)
			{
				List<LeaderboardScore> scores = new List<LeaderboardScore>();
				if (result.status == MSDK.msdk_Status.MSDK_SUCCESS && msdkScores != null)
				{
					for (int i = 0; i < msdkScores.Length; i++)
					{
						LeaderboardScore score = new LeaderboardScore();
						score.userId = msdkScores[i].userId;
						score.userName = msdkScores[i].userName;
						score.score = msdkScores[i].score;
						score.rank = msdkScores[i].rank;
						scores.Add(score);
					}
					scores.Sort(delegate(LeaderboardScore a, LeaderboardScore b) { return a.rank.CompareTo(b.rank); });
				}
				onScores(scores);
			});
		}
	}
}
