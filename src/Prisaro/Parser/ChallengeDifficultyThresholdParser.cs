using System.Collections.Generic;
using Json.Parser;
using Prisaro.Service;

namespace Prisaro.Parser
{
	public class ChallengeDifficultyThresholdParser
	{
		public static readonly string THRESHOLDS_ASSET_NAME = "JSON/Quests/ChallengeDifficultyThresholds";

		private static readonly string THRESHOLDS = "thresholds";

		public static List<int> Load(LoadAssetService loadAssetService)
		{
			JSON json = new JSON();
			json.serialized = loadAssetService.LoadGameInfoTextAsset(THRESHOLDS_ASSET_NAME).text;
			loadAssetService.DoneWith(THRESHOLDS_ASSET_NAME);
			return new List<int>(json.ToArray<int>(THRESHOLDS));
		}
	}
}
