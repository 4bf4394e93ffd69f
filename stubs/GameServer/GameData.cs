// Stand-in for the game's server (not its code): the game's settings and catalogue as the server knows them. What
// the client's shipped data holds (prices, costs, durations, packs, competitions, achievements) is read from the
// same files of src/Resources, embedded in this assembly, with each map's puzzle pieces and hidden collectibles; so are
// the challenges' wait times, the story quests' rewards (with what their scenarios' currency nodes give) and the stamps'
// prices. What only the server holds (its store, start currencies, trainers and skill points, gift box capacity, daily,
// cross and scratch ticket rewards) is read from its own data file, GameData.json beside this one.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class GameData
	{
		public int startSoftCurrency;
		public int startHardCurrency;
		public int startTrainers;
		public int[] startSkillpoints = new int[3];

		public Dictionary<uint, ItemData> items = new Dictionary<uint, ItemData>();

		public Dictionary<uint, ShopItem> shopItems = new Dictionary<uint, ShopItem>();
		public int salesEndDate;

		public int cyclicShopSlots;
		public int cyclicShopDuration;
		public int cyclicShopUnlockCost;
		public int cyclicShopRefreshCost;

		public int giftBoxCapacity;

		public int dailyVideoHardCurrency;
		public int[] dailyRewardSoftCurrency = new int[7];
		public int[] dailyRewardHardCurrency = new int[7];
		public int shopVideoHardCurrency;

		public float trainingSkillpointCost;
		public float trainingSkillpointDuration;
		public int trainerPurchaseCost;
		public int skipSecondsPerHardCurrency;
		public int teleportSoftCurrencyCost;

		public Dictionary<int, AchievementData> achievements = new Dictionary<int, AchievementData>();

		public Dictionary<int, CompetitionData> competitions = new Dictionary<int, CompetitionData>();

		public Dictionary<int, int> challengeRepeatTimes = new Dictionary<int, int>();
		public Dictionary<int, int[]> storyQuestRewards = new Dictionary<int, int[]>();
		public Dictionary<int, int> stampCosts = new Dictionary<int, int>();

		public int timedPackUnlockQuest;
		public List<TimedPackData> timedPacks = new List<TimedPackData>();
		public Dictionary<uint, ItemPackData> itemPacks = new Dictionary<uint, ItemPackData>();

		public Dictionary<int, CrossRewardData> crossRewards = new Dictionary<int, CrossRewardData>();

		public Dictionary<int, LootTable> lootTables = new Dictionary<int, LootTable>();
		public List<uint> puzzlePieces = new List<uint>();
		public int puzzleTreasureLootTable;
		public Dictionary<int, HiddenCollectibleData> hiddenCollectibles = new Dictionary<int, HiddenCollectibleData>();
		public Dictionary<int, int> collectAllLootTables = new Dictionary<int, int>();

		public int[] scratchTicketSoftCurrencyRewards = new int[0];
		public int[] scratchTicketHardCurrencyRewards = new int[0];
		public int scratchTicketSilverPrice;
		public int scratchTicketTimerDuration;

		public int assetBundleVersion;
		public Dictionary<string, List<AssetBundleData>> assetBundles = new Dictionary<string, List<AssetBundleData>>();
		public string assetBundleUrl = string.Empty;

		private const string SCENARIES = "JSON/Quests/Scenaries";
		private static readonly string CHALLENGES = "JSON/Quests/Challenges";
		private static readonly int ADD_CURRENCY_NODE = 97;

		public GameData()
		{
			JObject server = Shipped("GameData");
			startSoftCurrency = (int)server["start_soft_currency"];
			startHardCurrency = (int)server["start_hard_currency"];
			startTrainers = (int)server["start_trainers"];
			startSkillpoints = server["start_skillpoints"].ToObject<int[]>();
			foreach (JToken item in server["shop_items"])
			{
				shopItems[(uint)item["item_id"]] = new ShopItem((uint)item["item_id"], (uint)item["discount"], (string)item["identifier"], item["cyclic"] != null && (bool)item["cyclic"]);
			}
			salesEndDate = Game.now + (int)server["sales_duration"];
			cyclicShopSlots = (int)server["cyclic_shop_slots"];
			cyclicShopDuration = (int)server["cyclic_shop_duration"];
			giftBoxCapacity = (int)server["gift_box_capacity"];
			dailyRewardSoftCurrency = server["daily_reward_soft_currency"].ToObject<int[]>();
			dailyRewardHardCurrency = server["daily_reward_hard_currency"].ToObject<int[]>();
			foreach (JToken reward in server["cross_rewards"])
			{
				CrossRewardData data = new CrossRewardData();
				data.nameFile = (string)reward["name_file"];
				data.nameKey = (string)reward["name_key"];
				data.duration = (int)reward["duration"];
				crossRewards[(int)reward["quest_id"]] = data;
			}
			scratchTicketSoftCurrencyRewards = server["scratch_ticket_soft_currency_rewards"].ToObject<int[]>();
			scratchTicketHardCurrencyRewards = server["scratch_ticket_hard_currency_rewards"].ToObject<int[]>();
			scratchTicketSilverPrice = (int)server["scratch_ticket_silver_price"];
			scratchTicketTimerDuration = (int)server["scratch_ticket_timer_duration"];

			JObject settings = Shipped("JSON/GameSettings");
			cyclicShopRefreshCost = (int)settings["cyclic_shop_refresh_price"];
			cyclicShopUnlockCost = (int)settings["cyclic_shop_unlock_price"];
			trainerPurchaseCost = (int)settings["trainer_purchase_cost"];
			trainingSkillpointCost = (float)settings["training_skillpoint_cost"];
			trainingSkillpointDuration = (float)settings["training_skillpoint_duration"];
			skipSecondsPerHardCurrency = (int)settings["skip_timer_seconds_per_hard_currency"];
			teleportSoftCurrencyCost = (int)settings["teleport_soft_currency_cost"];
			timedPackUnlockQuest = (int)settings["timed_pack_unlock_quest"];

			JObject videos = Shipped("JSON/Settings/VideoRewarded");
			dailyVideoHardCurrency = (int)videos["daily_hard_currency_gain"];
			shopVideoHardCurrency = (int)videos["shop_hard_currency_gain"];

			foreach (JToken item in Shipped("JSON/Items/Items")["items"])
			{
				int mainCategory = (int)item["main_category"];
				ItemData data = new ItemData(mainCategory == 3 ? ItemOwner.HORSE : mainCategory == 4 ? ItemOwner.RIDER : ItemOwner.NONE, 0);
				data.mainCategory = mainCategory;
				data.subCategory = (int)item["sub_category"];
				data.softPrice = (int)item["soft_currency"];
				data.hardPrice = (int)item["hard_currency"];
				data.defaultItem = item["default"] != null && (bool)item["default"];
				items[(uint)item["id"]] = data;
			}
			foreach (JToken pack in Shipped("JSON/Items/Packs")["packs"])
			{
				ItemPackData data = new ItemPackData();
				foreach (JToken item in pack["items"])
				{
					data.items[(uint)item["item_id"]] = (int)item["quantity"];
				}
				data.softCurrency = (int)pack["soft_currency"];
				data.hardCurrency = (int)pack["hard_currency"];
				if (pack["horse_id"] != null)
				{
					data.horseId = (uint)pack["horse_id"];
				}
				itemPacks[(uint)pack["id"]] = data;
			}
			foreach (JToken pack in Shipped("JSON/Items/TimedPacks")["timedPacks"])
			{
				timedPacks.Add(new TimedPackData((uint)pack["id"], (int)pack["duration"], (uint)pack["itemPackId"]));
			}
			foreach (JToken competition in Shipped("JSON/Competitions")["competitions"])
			{
				competitions[(int)competition["id"]] = new CompetitionData((int)competition["unlock_hard_currency"], (int)competition["retry_delay"]);
			}
			foreach (JToken achievement in Shipped("JSON/Player/Achievements")["achievements"])
			{
				achievements[(int)achievement["id"]] = new AchievementData((int)achievement["metric"], achievement["requirements"].ToObject<int[]>(), achievement["rewards"].ToObject<int[]>());
			}
			foreach (JToken quest in Shipped("JSON/Quests/StoryQuests")["quests"])
			{
				int[] rewards = quest["rewards"].ToObject<int[]>();
				foreach (string scenario in new string[] { "preScenario", "startScenario", "postScenario" })
				{
					foreach (JToken node in quest[scenario]["node"])
					{
						if ((int)node["type"] == ADD_CURRENCY_NODE)
						{
							rewards[0] += (int)node["softCurrency"];
							rewards[1] += (int)node["hardCurrency"];
						}
					}
				}
				storyQuestRewards[(int)quest["id"]] = rewards;
			}
			foreach (JToken quest in Shipped("JSON/Quests/PersonalityStamps")["personalityStamps"])
			{
				stampCosts[(int)quest["stamp"]] = (int)quest["softCost"];
			}
			foreach (JToken lootTable in Shipped("JSON/LootTables")["lootTables"])
			{
				lootTables[(int)lootTable["id"]] = new LootTable((int)lootTable["soft_currency"], (int)lootTable["hard_currency"]);
			}
			foreach (string name in Assembly.GetExecutingAssembly().GetManifestResourceNames())
			{
				if (name.StartsWith(SCENARIES))
				{
					ReadScenaries(int.Parse(name.Substring(SCENARIES.Length)), Shipped(name));
				}
				else if (name.StartsWith(CHALLENGES))
				{
					foreach (JToken challenge in Shipped(name)["challenges"])
					{
						challengeRepeatTimes[(int)challenge["id"]] = (int)challenge["repeatTime"];
					}
				}
			}
		}

		private void ReadScenaries(int map, JObject scenaries)
		{
			collectAllLootTables[map] = (int)scenaries["collectAllLootTableId"];
			foreach (JToken collectible in scenaries["collectibles"])
			{
				foreach (JToken uid in collectible["uid"])
				{
					hiddenCollectibles[(int)uid] = new HiddenCollectibleData(map, (int)collectible["lootTableId"]);
				}
			}
			foreach (JToken piece in scenaries["puzzles"])
			{
				puzzlePieces.Add((uint)piece["uid"]);
			}
			if (scenaries["treasure"] != null)
			{
				puzzleTreasureLootTable = (int)scenaries["treasure"]["lootTableId"];
			}
		}

		public static JObject Shipped(string path)
		{
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(path))
			using (StreamReader reader = new StreamReader(stream))
			{
				return JObject.Parse(reader.ReadToEnd());
			}
		}
	}
}
