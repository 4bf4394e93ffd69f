using Assets.Source.Type;
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;
using Prisaro.Parser;
using System.Collections.Generic;
using UnityEngine;

namespace Prisaro.Controller
{
	public class InitializeAchievementController : AbstractController
	{
		private static readonly string ACHIEVEMENTS = "achievements";

		private AchievementModel _achievementModel;

		public override void CreationComplete()
		{
			_achievementModel = GetModel<AchievementModel>();
		}

		public override void Execute()
		{
			if (_achievementModel.achievements == null)
			{
				JSON json = new JSON() { serialized = Resources.Load<TextAsset>(AchievementModel.ACHIEVEMENT_JSON).text };
				List<Achievement> achievements = new List<Achievement>();
				foreach (JSON serializedAchievement in json.ToArray<JSON>(ACHIEVEMENTS))
				{
					achievements.Add(AchievementParser.Parse(serializedAchievement));
				}
				_achievementModel.achievements = achievements;
			}
			_achievementModel.achievementToCurrentLevel.Clear();
			foreach (JSON level in GetEvent<MVCEvent<JSON[]>>().content)
			{
				_achievementModel.achievementToCurrentLevel[level.ToInt(AchievementModel.ACHIEVEMENT_ID)] = (byte)level.ToInt(AchievementModel.ACHIEVEMENT_LEVEL);
			}
			_achievementModel.isInitialized = true;
		}
	}
}
