using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type.Customization;

namespace Prisaro.Parser
{
	public class CustomizationSetParser : AbstractParser<CustomizationSet>
	{
		public static readonly string CUSTOMIZATION_SET_ROOT = "customizationSets";
		public static readonly string CUSTOMIZATION_SET_ID = "id";
		public static readonly string CUSTOMIZATION_SET_ITEMS = "itemIds";

		public override List<CustomizationSet> Parse(string customizationSetsSerialized)
		{
			JSON json = new JSON();
			json.serialized = customizationSetsSerialized;
			List<CustomizationSet> customizationSets = new List<CustomizationSet>();
			foreach (JSON setJSON in json.ToArray<JSON>(CUSTOMIZATION_SET_ROOT))
			{
				customizationSets.Add(new CustomizationSet(setJSON.ToInt(CUSTOMIZATION_SET_ID), new List<uint>(setJSON.ToArray<uint>(CUSTOMIZATION_SET_ITEMS))));
			}
			return customizationSets;
		}
	}
}
