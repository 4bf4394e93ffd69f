using Prisaro.Type.Enum;
using QuestTool.Type;

namespace Prisaro.Model
{
	/// <summary>
	/// A challenge: a quest played for a score, a time when timerBased (the lower the better), else points (the
	/// higher the better). Its stars are the score thresholds reached by the last score (scoreThresholds, one for
	/// each star, the first the easiest); itemsIdRewards holds the item won for each star.
	/// </summary>
	public abstract class AbstractChallenge : AbstractQuest
	{
		private ChallengeDifficultyEnum _difficulty;
		private bool _timerBased;
		private int _lastScore;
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
			int stars = 0;
			for (int i = 0; i < _scoreThresholds.Length; i++)
			{
				if (_timerBased ? _lastScore <= _scoreThresholds[i] : _lastScore >= _scoreThresholds[i])
				{
					stars = i + 1;
				}
			}
			return stars;
		}
	}
}
