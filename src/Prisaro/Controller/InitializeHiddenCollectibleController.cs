using System.Collections.Generic;
using EconomicTool.Type;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using QuestTool.Parser;
using QuestTool.Scenaries;

namespace Prisaro.Controller
{
	public class InitializeHiddenCollectibleController : AbstractController
	{
		private static readonly string LOOT_TABLES_JSON = "JSON/LootTables";

		private HiddenCollectibleModel _hiddenCollectibleModel;
		private LoadAssetService _loadAssetService;

		public override void CreationComplete()
		{
			_hiddenCollectibleModel = GetModel<HiddenCollectibleModel>();
			_loadAssetService = GetService<LoadAssetService>();
		}

		public override void Execute()
		{
			int map = (int)GetEvent<QuestEvent>().map;
			JSON json = _loadAssetService.LoadScenaries(map);
			List<HiddenCollectible> hiddenCollectibles = ScenariesParser.ParseHiddenCollectibles(json);
			foreach (HiddenCollectible hiddenCollectible in hiddenCollectibles)
			{
				for (int i = 0; i < hiddenCollectible.uid.Count; i++)
				{
					int collectedAt;
					if (_hiddenCollectibleModel.collectTimes.TryGetValue(hiddenCollectible.uid[i], out collectedAt))
					{
						hiddenCollectible.lastCollect[i] = collectedAt;
						if (collectedAt >= _hiddenCollectibleModel.hiddenCollectibleResetTimeStamp)
						{
							hiddenCollectible.GrabOne();
						}
					}
				}
			}
			_hiddenCollectibleModel.SetHiddenCollectibles(map, hiddenCollectibles, LootTable(ScenariesParser.ParseHiddenCollectibleCollectAllLootTableId(json)));
		}

		private LootReward LootTable(int lootTableId)
		{
			LootReward reward = new LootReward();
			JSON json = new JSON();
			json.serialized = _loadAssetService.LoadGameInfoTextAsset(LOOT_TABLES_JSON).text;
			foreach (JSON lootTable in json.ToArray<JSON>("lootTables"))
			{
				if (lootTable.ToInt("id") == lootTableId)
				{
					reward.softCurrency = lootTable.ToInt("soft_currency");
					reward.hardCurrency = lootTable.ToInt("hard_currency");
				}
			}
			_loadAssetService.DoneWith(LOOT_TABLES_JSON);
			return reward;
		}
	}
}
