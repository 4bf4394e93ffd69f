using Prisaro.Type.Enum;
using QuestTool.Type;

namespace Prisaro.Model
{
	/// <summary>
	/// A challenge: a quest played for a score, a time when timerBased (the lower the better), else points (the
	/// higher the better). Its stars are the score thresholds reached by the last score (scoreThresholds, one for
	/// each star, the first the easiest); itemsIdRewards holds the item won for each star. currentBestScore is the
	/// best score yet (0 when none), the previous best kept for the stars it had; lastPlay the time it was last
	/// played, its waiting time starting then.
	/// </summary>
	public abstract class AbstractChallenge : AbstractQuest
	{
		private ChallengeDifficultyEnum _difficulty;
		private bool _timerBased;
		private int _lastScore;
		private int _currentBestScore;
		private int _previousBestScore;
		private int _lastPlay;
		private int[] _scoreThresholds = new int[0];
		private int[] _itemsIdRewards = new int[0];

		public ChallengeDifficultyEnum difficulty
		{
			get { return _difficulty; }
			set { _difficulty = value; }
		}

		public bool timerBased
		{
			get { return _timerBased; }
			set { _timerBased = value; }
		}

		public int lastScore
		{
			get { return _lastScore; }
			set { _lastScore = value; }
		}

		public int currentBestScore
		{
			get { return _currentBestScore; }
			set
			{
				_previousBestScore = _currentBestScore;
				_currentBestScore = value;
			}
		}

		public int lastPlay
		{
			get { return _lastPlay; }
			set { _lastPlay = value; }
		}

		public int[] scoreThresholds
		{
			get { return _scoreThresholds; }
			set { _scoreThresholds = value; }
		}

		public int[] itemsIdRewards
		{
			get { return _itemsIdRewards; }
			set { _itemsIdRewards = value; }
		}

		/// <summary>The stars the last score earned, 0 when none.</summary>
		public int GetLastScoreStar()
		{
			return StarsOf(_lastScore);
		}

		/// <summary>The stars the best score had before the current one, 0 when there was none.</summary>
		public int GetPreviousBestScoreStar()
		{
			return _previousBestScore == 0 ? 0 : StarsOf(_previousBestScore);
		}

		private int StarsOf(int score)
		{
			int stars = 0;
			for (int i = 0; i < _scoreThresholds.Length; i++)
			{
				if (_timerBased ? score <= _scoreThresholds[i] : score >= _scoreThresholds[i])
				{
					stars = i + 1;
				}
			}
			return stars;
		}
	}
}
