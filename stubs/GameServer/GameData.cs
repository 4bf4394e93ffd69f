// Stand-in for the game's server (not its code): the game's settings and catalogue as the server knows them.
using System.Collections.Generic;

namespace GameServer
{
	public class GameData
	{
		public int startSoftCurrency;
		public int startHardCurrency;
		public int startTrainers;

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
		public int trainingSkipMinuteCost;
		public int trainerPurchaseCost;

		public Dictionary<int, AchievementData> achievements = new Dictionary<int, AchievementData>();

		public Dictionary<int, CompetitionData> competitions = new Dictionary<int, CompetitionData>();
		public int competitionSkipSecondsPerHardCurrency;

		public int challengeSkipCost;

		public List<TimedPackData> timedPacks = new List<TimedPackData>();
		public Dictionary<uint, ItemPackData> itemPacks = new Dictionary<uint, ItemPackData>();

		public Dictionary<int, CrossRewardData> crossRewards = new Dictionary<int, CrossRewardData>();

		public List<uint> puzzlePieces = new List<uint>();
		public int puzzleTreasureSoftCurrency;

		public int[] scratchTicketSoftCurrencyRewards = new int[0];
		public int[] scratchTicketHardCurrencyRewards = new int[0];
		public int scratchTicketSilverPrice;
		public int scratchTicketTimerDuration;

		public int assetBundleVersion;
		public Dictionary<string, List<AssetBundleData>> assetBundles = new Dictionary<string, List<AssetBundleData>>();
		public string assetBundleUrl = string.Empty;
	}
}
