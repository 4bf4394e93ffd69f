using System.Collections.Generic;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using Prisaro.Type;
using Prisaro.Type.Enum;
using QuestTool.Type;
using UnityEngine;

namespace Prisaro.Model
{
	/// <summary>
	/// A challenge: a quest played for a score, a time when timerBased (the lower the better), else points (the
	/// higher the better). Its stars are the score thresholds reached by the last score (scoreThresholds, one for
	/// each star, the first the easiest); itemsIdRewards holds the item won for each star. currentBestScore is the
	/// best score yet (0 when none), the previous best kept for the stars it had; lastPlay the time it was last
	/// played, its waiting time (repeatTime seconds) starting then. For each star: the time given (duration),
	/// the currencies won (softCurrencyRewards, hardCurrencyRewards) and the item won (itemRewards, found from
	/// itemsIdRewards). It stands at position on its map, shown by its marker (a prefab's path); the horse must
	/// reach its stat requirements and hold the personality stamps of requirePSMask; its scenario is what is
	/// played.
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
		private List<Item> _itemRewards = new List<Item>();
		private List<int> _softCurrencyRewards = new List<int>();
		private List<int> _hardCurrencyRewards = new List<int>();
		private List<float> _duration = new List<float>();
		private int _repeatTime;
		private Vector3 _position;
		private string _marker;
		private StatRequirements _requirements;
		private int _requirePSMask;
		private Graph<Nodable> _scenario;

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

		public List<Item> itemRewards
		{
			get { return _itemRewards; }
			set { _itemRewards = value; }
		}

		public List<int> softCurrencyRewards
		{
			get { return _softCurrencyRewards; }
			set { _softCurrencyRewards = value; }
		}

		public List<int> hardCurrencyRewards
		{
			get { return _hardCurrencyRewards; }
			set { _hardCurrencyRewards = value; }
		}

		public List<float> duration
		{
			get { return _duration; }
			set { _duration = value; }
		}

		public int repeatTime
		{
			get { return _repeatTime; }
			set { _repeatTime = value; }
		}

		public Vector3 position
		{
			get { return _position; }
			set { _position = value; }
		}

		public string marker
		{
			get { return _marker; }
			set { _marker = value; }
		}

		public StatRequirements requirements
		{
			get { return _requirements; }
			set { _requirements = value; }
		}

		public int requirePSMask
		{
			get { return _requirePSMask; }
			set { _requirePSMask = value; }
		}

		public Graph<Nodable> scenario
		{
			get { return _scenario; }
			set { _scenario = value; }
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
