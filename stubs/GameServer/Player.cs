// Stand-in for the game's server (not its code): what the server keeps of a player.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Player
	{
		public int id;
		public string token;
		public string federatedId;
		public string facebookId = string.Empty;

		public int softCurrency;
		public int hardCurrency;
		public uint activeHorseId;
		public bool resetPosition;
		public int videoRewardedShown;
		public int videoRewardedDay;
		public int dailyVideoDay = -1;
		public int dailyRewardDay = -1;
		public int dailyRewardCycleDay = -1;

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

		public Dictionary<int, int> metrics = new Dictionary<int, int>();
		public Dictionary<int, int> achievementLevels = new Dictionary<int, int>();
		public Dictionary<int, int> hiddenCollectibles = new Dictionary<int, int>();
		public List<uint> puzzlePieces = new List<uint>();
		public int[] scratchTicketTimers = new int[] { -1, -1 };
		public int scratchTicketSoftCurrency;
		public int scratchTicketHardCurrency;

		public Dictionary<uint, int> items = new Dictionary<uint, int>();
		public List<uint> riderItems = new List<uint>();
		public List<Horse> horses = new List<Horse>();
		public List<Trainer> trainers = new List<Trainer>();
		public List<Training> trainings = new List<Training>();
		public Dictionary<int, Challenge> challenges = new Dictionary<int, Challenge>();
		public Dictionary<int, PlayerCompetition> competitions = new Dictionary<int, PlayerCompetition>();
		public Dictionary<int, List<int>> visibleActivities = new Dictionary<int, List<int>>();

		public List<CyclicSlot> cyclicSlots = new List<CyclicSlot>();
		public int cyclicUnlocked;
		public int cyclicEndDate;
		public int cyclicOffers;

		public uint timedPackId;
		public int timedPackEndDate;
		public List<uint> timedPacksOffered = new List<uint>();

		public List<Gift> gifts = new List<Gift>();
		public int giftBoxOptions;

		public Dictionary<int, PlayerCrossReward> crossRewards = new Dictionary<int, PlayerCrossReward>();

		public Player(int id, string token, string federatedId)
		{
			this.id = id;
			this.token = token;
			this.federatedId = federatedId;
		}

		public Horse GetHorse(uint horseId)
		{
			return horses.Find(h => h.id == horseId);
		}

		public void AddItem(uint itemId, int quantity)
		{
			int owned;
			items.TryGetValue(itemId, out owned);
			items[itemId] = owned + quantity;
		}
	}
}
