// Stand-in for the game's server (not its code): the game's settings and catalogue as the server knows them.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// What new players get, the items the server knows (gear of the rider or of a horse, in a set), what the
	/// shops sell and at what price, what trainings, trainers and skips cost, the daily rewards, the gift boxes' size, the timed packs, the partner games' rewards, the asset bundles.
	/// The host fills it; it starts empty, every amount zero.
	/// </summary>
	public class GameData
	{
		public int startSoftCurrency;
		public int startHardCurrency;
		/// <summary>Trainers a new player has (indexes 0..n-1).</summary>
		public int startTrainers;

		public Dictionary<uint, ItemData> items = new Dictionary<uint, ItemData>();

		/// <summary>What the shop sells, by item id; cyclic ones go through the cyclic shop's slots.</summary>
		public Dictionary<uint, ShopItem> shopItems = new Dictionary<uint, ShopItem>();
		/// <summary>Unix time the shop's discounts end (0: no end given).</summary>
		public int salesEndDate;

		public int cyclicShopSlots;
		/// <summary>Seconds a cyclic shop's offer lasts before the next one.</summary>
		public int cyclicShopDuration;
		public int cyclicShopUnlockCost;
		public int cyclicShopRefreshCost;

		/// <summary>Gifts a gift box holds at most (0: no limit).</summary>
		public int giftBoxCapacity;

		public int dailyVideoHardCurrency;
		/// <summary>Soft and hard currency the daily reward gives on each day of its 7-day cycle (DAY_1 first).</summary>
		public int[] dailyRewardSoftCurrency = new int[7];
		public int[] dailyRewardHardCurrency = new int[7];
		public int shopVideoHardCurrency;

		/// <summary>Soft currency a skill point of training costs.</summary>
		public float trainingSkillpointCost;
		/// <summary>Seconds a skill point of training takes.</summary>
		public float trainingSkillpointDuration;
		/// <summary>Hard currency a minute left of a training costs to skip.</summary>
		public int trainingSkipMinuteCost;
		public int trainerPurchaseCost;

		/// <summary>The achievements, by id: the metric each counts, and by level its requirement and reward.</summary>
		public Dictionary<int, AchievementData> achievements = new Dictionary<int, AchievementData>();

		/// <summary>The competitions, by id: unlock price and wait between starts.</summary>
		public Dictionary<int, CompetitionData> competitions = new Dictionary<int, CompetitionData>();
		/// <summary>Seconds of a competition's wait one hard currency skips.</summary>
		public int competitionSkipSecondsPerHardCurrency;

		/// <summary>Hard currency to skip a challenge's waiting time.</summary>
		public int challengeSkipCost;

		public List<TimedPackData> timedPacks = new List<TimedPackData>();
		/// <summary>The item packs, by their item id: what each gives once consumed.</summary>
		public Dictionary<uint, ItemPackData> itemPacks = new Dictionary<uint, ItemPackData>();

		/// <summary>The partner games' rewards that quests give, by quest id.</summary>
		public Dictionary<int, CrossRewardData> crossRewards = new Dictionary<int, CrossRewardData>();

		public int assetBundleVersion;
		/// <summary>The asset bundles by platform name (lower case, as the client sends it).</summary>
		public Dictionary<string, List<AssetBundleData>> assetBundles = new Dictionary<string, List<AssetBundleData>>();
		/// <summary>Where the bundles are downloaded from; "*" stands for the bundle's path.</summary>
		public string assetBundleUrl = string.Empty;
	}
}
