using System.Collections.Generic;
using Prisaro.Type.Enum;
using Signal;

namespace Prisaro.Type
{
	public class Horse
	{
		#region Constants
		public static readonly int CONFIDENCE_GROOM_THRESHOLD = 3;
		public static readonly int CONFIDENCE_WHEEDLE_THRESHOLD = 5;
		public static readonly int CONFIDENCE_TIME_PROGRESSION_THRESHOLD = 1800;
		public static readonly int MAX_CONFIDENCE = 5;

		private static readonly int[] MAX_STAT_BY_TIER = new int[] { 10, 20, 30, 40, 50 };
		private static readonly int[] MAX_PERSONALITY_STAMP_BY_TIER = new int[] { 3, 5, 7, 9, 11 };
		public static readonly int MAX_TIER = MAX_STAT_BY_TIER.Length - 1;

		private static List<int> _skillPointLevels = new List<int>();
		#endregion

		#region Fields
		private uint _id;
		private string _name = string.Empty;
		private int _tier;
		private int _jumpSkillPoint;
		private int _speedSkillPoint;
		private int _staminaSkillPoint;
		private int _confidence;
		private int _confidenceTimeProgression;
		private int _stampMask;
		private bool _isInPaddock = true;
		private uint _trainingId;
		private float _ranDistance;
		private bool _dirty;
		private bool _isDisguised;
		private bool _isDivine;

		private Signal<int> _confidenceChanged = new Signal<int>();
		private Signal<int> _stampMaskChanged = new Signal<int>();
		private Signal<StatEarned> _statEarned = new Signal<StatEarned>();
		#endregion

		public Horse(uint id)
		{
			_id = id;
		}

		#region Properties
		public uint id
		{
			get { return _id; }
		}

		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public int tier
		{
			get { return _tier; }
			set { _tier = value; }
		}

		public int jump
		{
			get { return GetLevel(_jumpSkillPoint); }
		}

		public int speed
		{
			get { return GetLevel(_speedSkillPoint); }
		}

		public int stamina
		{
			get { return GetLevel(_staminaSkillPoint); }
		}

		public int jumpSkillPoint
		{
			get { return _jumpSkillPoint; }
			set
			{
				int previousLevel = jump;
				_jumpSkillPoint = value;
				RaiseStatEarned(HorseStatEnum.JUMP, previousLevel, jump);
			}
		}

		public int speedSkillPoint
		{
			get { return _speedSkillPoint; }
			set
			{
				int previousLevel = speed;
				_speedSkillPoint = value;
				RaiseStatEarned(HorseStatEnum.SPEED, previousLevel, speed);
			}
		}

		public int staminaSkillPoint
		{
			get { return _staminaSkillPoint; }
			set
			{
				int previousLevel = stamina;
				_staminaSkillPoint = value;
				RaiseStatEarned(HorseStatEnum.STAMINA, previousLevel, stamina);
			}
		}

		public float jumpCompletion
		{
			get { return GetCompletion(_jumpSkillPoint); }
		}

		public float speedCompletion
		{
			get { return GetCompletion(_speedSkillPoint); }
		}

		public float staminaCompletion
		{
			get { return GetCompletion(_staminaSkillPoint); }
		}

		public int confidence
		{
			get { return _confidence; }
			set
			{
				if (_confidence != value)
				{
					_confidence = value;
					_confidenceChanged.Execute(value);
				}
			}
		}

		public int confidenceTimeProgression
		{
			get { return _confidenceTimeProgression; }
			set { _confidenceTimeProgression = value; }
		}

		public int stampMask
		{
			get { return _stampMask; }
			set
			{
				if (_stampMask != value)
				{
					_stampMask = value;
					_stampMaskChanged.Execute(value);
				}
			}
		}

		public bool isInPaddock
		{
			get { return _isInPaddock; }
			set { _isInPaddock = value; }
		}

		public uint trainingId
		{
			get { return _trainingId; }
			set { _trainingId = value; }
		}

		public bool isInTraining
		{
			get { return _trainingId != 0; }
		}

		public float ranDistance
		{
			get { return _ranDistance; }
			set { _ranDistance = value; }
		}

		public bool dirty
		{
			get { return _dirty; }
			set { _dirty = value; }
		}

		public bool isDisguised
		{
			get { return _isDisguised; }
			set { _isDisguised = value; }
		}

		public bool isDivine
		{
			get { return _isDivine; }
			set { _isDivine = value; }
		}

		public Signal<int> confidenceChanged
		{
			get { return _confidenceChanged; }
		}

		public Signal<int> stampMaskChanged
		{
			get { return _stampMaskChanged; }
		}

		public Signal<StatEarned> statEarned
		{
			get { return _statEarned; }
		}
		#endregion

		#region Personality stamps
		public bool HasPersonalityStamp(int stamp)
		{
			return (_stampMask & stamp) != 0;
		}

		private int GetPersonalityStampCount()
		{
			int count = 0;
			for (int mask = _stampMask; mask != 0; mask &= mask - 1)
			{
				count++;
			}
			return count;
		}

		public bool HasPersonalityStampSlotAvailable()
		{
			return GetPersonalityStampCount() < GetMaxPersonalityStampFromTier(_tier);
		}
		#endregion

		#region Tiers and levels
		public static int GetMaxStatFromTier(int tier)
		{
			return MAX_STAT_BY_TIER[ClampTier(tier)];
		}

		public static int GetMaxPersonalityStampFromTier(int tier)
		{
			return MAX_PERSONALITY_STAMP_BY_TIER[ClampTier(tier)];
		}

		public static List<int> skillPointLevels
		{
			get { return _skillPointLevels; }
			set { _skillPointLevels = value; }
		}

		public static int GetSkillPointFromLevel(int level)
		{
			int skillPoint = 0;
			for (int i = 0; i < level; i++)
			{
				skillPoint += GetLevelSkillPoints(i);
			}
			return skillPoint;
		}

		public static int ComputeSkillPointToNextLevel(int level, int skillPoint)
		{
			return GetSkillPointFromLevel(level + 1) - skillPoint;
		}

		private static int GetLevelSkillPoints(int level)
		{
			if (_skillPointLevels.Count == 0)
			{
				return 0;
			}
			return _skillPointLevels[level < _skillPointLevels.Count ? level : _skillPointLevels.Count - 1];
		}

		private static int ClampTier(int tier)
		{
			return tier < 0 ? 0 : (tier > MAX_TIER ? MAX_TIER : tier);
		}

		private int GetLevel(int skillPoint)
		{
			int maxLevel = GetMaxStatFromTier(_tier);
			int level = 0;
			int levelStart = 0;
			while (level < maxLevel && GetLevelSkillPoints(level) > 0 && levelStart + GetLevelSkillPoints(level) <= skillPoint)
			{
				levelStart += GetLevelSkillPoints(level);
				level++;
			}
			return level;
		}

		private float GetCompletion(int skillPoint)
		{
			int level = GetLevel(skillPoint);
			int levelSkillPoints = GetLevelSkillPoints(level);
			if (level >= GetMaxStatFromTier(_tier) || levelSkillPoints == 0)
			{
				return level > 0 ? 1f : 0f;
			}
			return (float)(skillPoint - GetSkillPointFromLevel(level)) / levelSkillPoints;
		}

		private void RaiseStatEarned(HorseStatEnum stat, int previousLevel, int newLevel)
		{
			if (newLevel > previousLevel)
			{
				_statEarned.Execute(new StatEarned(stat, newLevel - previousLevel, newLevel));
			}
		}
		#endregion
	}
}
