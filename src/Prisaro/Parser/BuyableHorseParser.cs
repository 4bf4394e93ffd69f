using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type;

namespace Prisaro.Parser
{
	public class BuyableHorseParser : AbstractParser<BuyableHorse>
	{
		public static readonly string HORSES_ROOT = "horses";
		public static readonly string HORSE_ID = "id";
		public static readonly string HORSE_LOCALIZED_NAME_KEY = "localized_name_key";
		public static readonly string HORSE_THUMBNAIL = "thumbnail";

		public override List<BuyableHorse> Parse(string horsesSerialized)
		{
			JSON json = new JSON();
			json.serialized = horsesSerialized;
			List<BuyableHorse> horses = new List<BuyableHorse>();
			foreach (JSON horseJSON in json.ToArray<JSON>(HORSES_ROOT))
			{
				horses.Add(new BuyableHorse(horseJSON.ToUInt32(HORSE_ID), horseJSON.ToString(HORSE_LOCALIZED_NAME_KEY), horseJSON.ToString(HORSE_THUMBNAIL)));
			}
			return horses;
		}
	}
}
