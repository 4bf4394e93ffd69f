using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	public class LeaderboardModel : IModel
	{
		public static readonly string TROPHY_LEADERBOARD_KEY = "trophies";

		private bool _accessible;
		private bool _duplicatedItemMode;
		private string _leaderboardKey = string.Empty;
		private int _focusPlayerId = -1;
		private List<LeaderboardScore> _scores = new List<LeaderboardScore>();
		private Signal<bool> _scoresChanged = new Signal<bool>();

		#region Properties
		public bool accessible
		{
			get { return _accessible; }
			set { _accessible = value; }
		}

		public bool duplicatedItemMode
		{
			get { return _duplicatedItemMode; }
			set { _duplicatedItemMode = value; }
		}

		public string leaderboardKey
		{
			get { return _leaderboardKey; }
		}

		public int focusPlayerId
		{
			get { return _focusPlayerId; }
		}

		public List<LeaderboardScore> scores
		{
			get { return _scores; }
		}

		public Signal<bool> scoresChanged
		{
			get { return _scoresChanged; }
		}
		#endregion

		public string GetTrophyLeaderboardKey()
		{
			return TROPHY_LEADERBOARD_KEY;
		}

		public void SetScores(string leaderboardKey, int focusPlayerId, List<LeaderboardScore> scores)
		{
			_leaderboardKey = leaderboardKey;
			_focusPlayerId = focusPlayerId;
			_scores = scores;
			_scoresChanged.Execute(true);
		}

		public void ClearScores()
		{
			_leaderboardKey = string.Empty;
			_focusPlayerId = -1;
			_scores = new List<LeaderboardScore>();
			_scoresChanged.Execute(false);
		}

		public void Reset()
		{
			_leaderboardKey = string.Empty;
			_focusPlayerId = -1;
			_scores = new List<LeaderboardScore>();
			_duplicatedItemMode = false;
		}

		public void Destroy()
		{
			_scoresChanged.Dispose();
		}
	}
}
