using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type;
using Prisaro.Type.Enum;
using QuestTool.Parser;

namespace Prisaro.Parser
{
	public class CompetitionParser : AbstractParser<Competition>
	{
		public static readonly string COMPETITIONS_ROOT = "competitions";
		public static readonly string COMPETITION_ID = "id";
		public static readonly string COMPETITION_DIFFICULTY = "difficulty";
		public static readonly string COMPETITION_UNLOCK_HARD_CURRENCY = "unlock_hard_currency";
		public static readonly string COMPETITION_STAR_TIMES = "star_times";
		public static readonly string COMPETITION_ITEM_ID_REWARDS = "item_id_rewards";

		public override List<Competition> Parse(string competitionsSerialized)
		{
			JSON json = new JSON();
			json.serialized = competitionsSerialized;
			List<Competition> competitions = new List<Competition>();
			foreach (JSON competitionJSON in json.ToArray<JSON>(COMPETITIONS_ROOT))
			{
				Competition competition = new Competition();
				competition.id = competitionJSON.ToInt(COMPETITION_ID);
				competition.difficulty = (CompetitionDifficultyEnum)competitionJSON.ToInt(COMPETITION_DIFFICULTY);
				competition.unlockHardCurrency = competitionJSON.ToInt(COMPETITION_UNLOCK_HARD_CURRENCY);
				competition.starTimes = competitionJSON.ToArray<int>(COMPETITION_STAR_TIMES);
				competition.itemIdRewards = competitionJSON.ToArray<int>(COMPETITION_ITEM_ID_REWARDS);
				competition.obstacles = ScenariesParser.ParseObstacle(competitionJSON);
				competitions.Add(competition);
			}
			return competitions;
		}
	}
}
