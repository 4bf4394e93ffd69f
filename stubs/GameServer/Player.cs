// Stand-in for the game's server (not its code): what the server keeps of a player.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>
	/// A player: found by the federated id it was made for; its token, linked Facebook id, currencies, profile
	/// (the fields PLAYER_UPDATE sets), metrics, achievement levels, items and gear, horses, trainers and trainings, challenges, visible
	/// activities, cyclic shop, timed pack, daily reward, gift box and partner games' rewards.
	/// </summary>
	public class Player
	{
		public int id;
		public string token;
		public string federatedId;
		public string facebookId = string.Empty;

		public int softCurrency;
		public int hardCurrency;
		public uint activeHorseId;
		/// <summary>Shop videos watched on videoRewardedDay.</summary>
		public int videoRewardedShown;
		/// <summary>UTC day (days since 1970) whose shop videos videoRewardedShown counts.</summary>
		public int videoRewardedDay;
		/// <summary>UTC day (days since 1970) of the last daily reward taken (-1: none yet).</summary>
		public int dailyRewardDay = -1;
		/// <summary>Day of the 7-day cycle (0..6) of the last daily reward taken.</summary>
		public int dailyRewardCycleDay = -1;

		/// <summary>The player's own fields, as the client reads and updates them.</summary>
		public JObject profile = new JObject(
			new JProperty("name", string.Empty),
			new JProperty("gender", 0),
			new JProperty("map", JValue.CreateNull()),
			new JProperty("story_quest_id", 0),
			new JProperty("story_quest_state", 0),
			new JProperty("story_quest_objectives", 0),
			new JProperty("contextual_quests", 0),
			new JProperty("puzzle_treasure_collected", 0),
			new JProperty("enable_notification", true),
			new JProperty("item_wished_id", JValue.CreateNull()));

		/// <summary>Counts of what the player did, by metric number.</summary>
		public Dictionary<int, int> metrics = new Dictionary<int, int>();
		/// <summary>The level reached, by achievement id.</summary>
		public Dictionary<int, int> achievementLevels = new Dictionary<int, int>();

		/// <summary>Quantity owned by item id.</summary>
		public Dictionary<uint, int> items = new Dictionary<uint, int>();
		/// <summary>The rider's gear.</summary>
		public List<uint> riderItems = new List<uint>();
		public List<Horse> horses = new List<Horse>();
		public List<Trainer> trainers = new List<Trainer>();
		public List<Training> trainings = new List<Training>();
		public Dictionary<int, Challenge> challenges = new Dictionary<int, Challenge>();
		/// <summary>The player's state in the competitions, by competition id.</summary>
		public Dictionary<int, PlayerCompetition> competitions = new Dictionary<int, PlayerCompetition>();
		/// <summary>Activities made visible, by map.</summary>
		public Dictionary<int, List<int>> visibleActivities = new Dictionary<int, List<int>>();

		public List<CyclicSlot> cyclicSlots = new List<CyclicSlot>();
		/// <summary>Index of the last unlocked slot.</summary>
		public int cyclicUnlocked;
		/// <summary>Unix time the offer ends (0: no end).</summary>
		public int cyclicEndDate;
		/// <summary>How many offers the cyclic shop has made (the next one starts further in the pool).</summary>
		public int cyclicOffers;

		public uint timedPackId;
		public int timedPackEndDate;
		public List<uint> timedPacksOffered = new List<uint>();

		/// <summary>The gifts waiting in the player's gift box, oldest first.</summary>
		public List<Gift> gifts = new List<Gift>();
		/// <summary>The main categories (bits 1 &lt;&lt; ItemMainCategoryType) whose gifts the player's box refuses.</summary>
		public int giftBoxOptions;

		/// <summary>The partner games' rewards given, by quest id.</summary>
		public Dictionary<int, PlayerCrossReward> crossRewards = new Dictionary<int, PlayerCrossReward>();

		public Player(int id, string token, string federatedId)
		{
			this.id = id;
			this.token = token;
			this.federatedId = federatedId;
		}

		public Horse GetHorse(uint horseId)
		{
			return horses.Find(delegate(Horse h) { return h.id == horseId; });
		}

		public void AddItem(uint itemId, int quantity)
		{
			int owned;
			items.TryGetValue(itemId, out owned);
			items[itemId] = owned + quantity;
		}
	}
}
