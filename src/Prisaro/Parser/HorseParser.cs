using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type;

namespace Prisaro.Parser
{
	public class HorseParser
	{
		public static readonly string ID = "id";
		public static readonly string NAME = "name";
		public static readonly string SKILLPOINTS = "skillpoints";
		public static readonly string TIER = "tier";
		public static readonly string STAMP_MASK = "stamp_mask";
		public static readonly string CONFIDENCE = "confidence";
		public static readonly string IN_PADDOCK = "in_paddock";

		public static List<Horse> Parse(JSON[] json)
		{
			List<Horse> horses = new List<Horse>();
			for (int i = 0; i < json.Length; i++)
			{
				horses.Add(Parse(json[i]));
			}
			return horses;
		}

		public static Horse Parse(JSON json)
		{
			Horse horse = new Horse(json.ToUInt32(ID));
			horse.name = json.ToString(NAME);
			horse.tier = json.ToInt(TIER);
			int[] skillpoints = json.ToArray<int>(SKILLPOINTS);
			horse.jumpSkillPoint = skillpoints[0];
			horse.speedSkillPoint = skillpoints[1];
			horse.staminaSkillPoint = skillpoints[2];
			horse.stampMask = json.ToInt(STAMP_MASK);
			horse.confidence = json.ToInt(CONFIDENCE);
			horse.isInPaddock = json.ToBoolean(IN_PADDOCK);
			return horse;
		}

		public static string WriteSkillPoints(Horse horse)
		{
			return "[" + horse.jumpSkillPoint + "," + horse.speedSkillPoint + "," + horse.staminaSkillPoint + "]";
		}
	}
}
