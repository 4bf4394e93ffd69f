using System.Collections.Generic;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using Prisaro.Type;
using Prisaro.Type.Enum;
using QuestTool.Enum;
using QuestTool.Type;
using UnityEngine;

namespace Prisaro.Model
{
	public abstract class AbstractChallenge : AbstractQuest
	{
		private ChallengeDifficultyEnum _difficulty;
		private bool _timerBased;
		private int _currentBestScore;
		private int _previousBestScore;
		private int _lastPlay;
		private int[] _scoreThresholds = new int[0];
		private ChallengeInitialState _initialState;
		private List<float> _duration = new List<float>();
		private int _repeatTime;
		private int _bestPossibleScore;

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

		public void Initialize()
		{
			Objective challengeObjective = new Objective(ObjectiveType.CHALLENGE);
			challengeObjective.relatedActivity = this;
			objective = challengeObjective;
		}

		public int GetLastScoreStar()
		{
			return StarsOf(lastScore);
		}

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

		public ChallengeInitialState initialState
		{
			get { return _initialState; }
			set { _initialState = value; }
		}

		public int bestPossibleScore
		{
			get { return _bestPossibleScore; }
			set { _bestPossibleScore = value; }
		}
	}
}
