using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;

namespace Prisaro.Model
{
	public class LeaderboardModel : IModel
	{
		public static readonly string TROPHY_LEADERBOARD_KEY = "trophies";
		public static readonly string CHALLENGE_LEADERBOARD_KEY = "challenge_";

		private bool _accessible;
		private string _leaderboardKey = string.Empty;
		private List<LeaderboardScore> _scores = new List<LeaderboardScore>();

		#region Properties
		public bool accessible
		{
			get { return _accessible; }
			set { _accessible = value; }
		}

		public string leaderboardKey
		{
			get { return _leaderboardKey; }
		}

		public List<LeaderboardScore> scores
		{
			get { return _scores; }
		}
		#endregion

		public string GetTrophyLeaderboardKey()
		{
			return TROPHY_LEADERBOARD_KEY;
		}

		public void SetScores(string leaderboardKey, int focusPlayerId, List<LeaderboardScore> scores)
		{
			_leaderboardKey = leaderboardKey;
			_scores = scores;
		}

		public void ClearScores()
		{
			_leaderboardKey = string.Empty;
			_scores = new List<LeaderboardScore>();
		}

		public void Reset()
		{
			_leaderboardKey = string.Empty;
			_scores = new List<LeaderboardScore>();
		}

		public void Destroy()
		{
		}
	}
}
