/*
 * Keeps the player's achievement definitions, an index from metric to achievement, each
 * achievement's reached level, a pending claim count and a signal for unlocks. Assigning the
 * achievements list rebuilds the metric index. Both unlock checks take the next level as the
 * stored level plus one, or 0 when no level is stored. They then compare a metric count with that
 * level's requirement.
 */
namespace Prisaro.Model {
	using System.Collections.Generic;
	using Ownion.Model;
	using Prisaro.Type.Enum;
	using Prisaro.Interface;
	using Signal;
	using Assets.Source.Type;

	public class AchievementModel: IModel, IPlayerDataModel {
		#region Properties
		private List<Achievement> _achievements;
		/// <summary>
		/// The setter needs a non-null list, since the rebuild reads its Count.
		/// </summary>
		public List<Achievement> achievements
		{
			get { return _achievements; }
			set {
				_achievements = value;
				SetUpMetricToAchievement();
			}
		}

		private Dictionary<MetricEnum, Assets.Source.Type.Achievement> _metricToAchievement = new Dictionary<MetricEnum, Achievement>();
		public Dictionary<MetricEnum, Assets.Source.Type.Achievement> metricToAchievement
		{
			get { return _metricToAchievement; }
		}

		private int _achievementsToClaim;
		public int achievementToClaim
		{
			get { return _achievementsToClaim; }
			set { _achievementsToClaim = value; }
		}
		private Dictionary<int, byte> _achievementToCurrentLevel = new Dictionary<int, byte>();
		public Dictionary<int, byte> achievementToCurrentLevel
		{
			get { return _achievementToCurrentLevel; }
		}

		private Signal<Achievement> _achievementUnlocked = new Signal<Achievement>();
		public Signal<Achievement> achievementUnlocked {
			get { return _achievementUnlocked; }
		}

		private bool _isInitialized;
		public bool isInitialized
		{
			get { return _isInitialized; }
			set { _isInitialized = value; }
		}

		#endregion

		#region Constants
		public static readonly string ACHIEVEMENT_JSON = "JSON/Player/Achievements";
		public static readonly string ACHIEVEMENT_ID = "achievement_id";
		public static readonly string ACHIEVEMENT_LEVEL = "level";
		#endregion
		/// <summary>
		/// Builds into a new dictionary and swaps it in only at the end. A duplicate metric
		/// therefore throws from Add before the swap, and the previous index stays.
		/// </summary>
		private void SetUpMetricToAchievement()
		{
			Dictionary<MetricEnum, Achievement> tmpDico = new Dictionary<MetricEnum, Achievement>();
			for (int i = 0; i < achievements.Count; i++)
			{
				Achievement achievement = achievements[i];
				tmpDico.Add(achievement.metric, achievement);
			}
			_metricToAchievement = tmpDico;
		}

		public bool IsAchievementUnlocked(Achievement achievement, int metricCount)
		{
			// Example: a stored level of 1 gives nextLevel 2, so the check reads requirements[2].
			int nextLevel = _achievementToCurrentLevel.ContainsKey(achievement.id) ? _achievementToCurrentLevel[achievement.id] + 1 : 0;
			// A stored level of 2 makes nextLevel 3, which returns false, so only requirements 0
			// to 2 are ever read.
			if (nextLevel == 3)
			{
				return false;
			}
			if (metricCount >= achievement.requirements[nextLevel])
			{
				return true;
			}
			return false;
		}
		public bool IsAchievementJustUnlocked(Achievement achievement, int oldMetricCount, int metricCount)
		{
			int nextLevel = _achievementToCurrentLevel.ContainsKey(achievement.id) ? _achievementToCurrentLevel[achievement.id] + 1 : 0;
			if (nextLevel == 3)
			{
				return false;
			}
			// True only when this count crosses the threshold. With a requirement of 10, old 8 and
			// new 12 give true, while old 10 and new 12 give false because it was already met.
			if (metricCount >= achievement.requirements[nextLevel] && oldMetricCount < achievement.requirements[nextLevel])
			{
				return true;
			}
			return false;
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
		private void Clear()
		{
			_metricToAchievement.Clear();
			_achievementToCurrentLevel.Clear();
		}
		/// <summary>
		/// The unlock signal and its listeners are not touched here.
		/// </summary>
		public void ResetGameData()
		{
			Reset();
			Clear();
			_achievements = null;
			_achievementsToClaim = 0;
			_isInitialized = false;
		}
	}
}
