using System;
using System.Collections.Generic;
using Ownion.Service;
using Prisaro.Type;

namespace Prisaro.Service
{
	public class MSDKLeaderboardService : AbstractService
	{
		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		public bool IsAvailable()
		{
			return MSDK.Leaderboard_IsAvailable() == MSDK.MSDK_TRUE;
		}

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
