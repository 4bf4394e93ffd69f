using System;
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
		private const int MAX_STARS = 3;

		private ChallengeDifficultyEnum _difficulty;
		private bool _timerBased;
		private int _currentBestScore;
		private int _previousBestScore;
		private int _lastPlay;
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
			return StarsOf(_previousBestScore);
		}

		private int StarsOf(int score)
		{
			if (score <= 0)
			{
				return 0;
			}
			if (_bestPossibleScore <= 0)
			{
				return MAX_STARS;
			}
			return Math.Min(MAX_STARS, _timerBased ? _bestPossibleScore * MAX_STARS / score : score * MAX_STARS / _bestPossibleScore);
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
