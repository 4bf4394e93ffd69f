using Assets.Source.Type;
using Json.Parser;
using Prisaro.Type.Enum;

namespace Prisaro.Parser
{
	public class AchievementParser
	{
		private static readonly string ID = "id";
		private static readonly string METRIC = "metric";
		private static readonly string NAME = "name";
		private static readonly string DESCRIPTION = "description";
		private static readonly string REQUIREMENTS = "requirements";
		private static readonly string REWARDS = "rewards";

		public static Achievement Parse(JSON json)
		{
			Achievement achievement = new Achievement();
			achievement.id = json.ToInt(ID);
			achievement.metric = (MetricEnum)json.ToInt(METRIC);
			achievement.name = json.ToString(NAME);
			achievement.description = json.ToArray<string>(DESCRIPTION);
			achievement.requirements = json.ToArray<int>(REQUIREMENTS);
			achievement.rewards = json.ToArray<int>(REWARDS);
			return achievement;
		}
	}
}
