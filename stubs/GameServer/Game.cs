// Stand-in for the game's server (not its code): the players it keeps and its answer to each route the client
// sends, computed from the call and the player's state.
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Game
	{
		private GameData _data;
		private List<Player> _players = new List<Player>();
		private int _nextPlayerId = 1;
		private int _nextGiftId = 1;
		private uint _nextHorseId = 1;
		private uint _nextTrainerId = 1;
		private uint _nextTrainingId = 1;
		private List<string> _debugLog = new List<string>();
		private static readonly int STORY_QUEST_SUCCESS = 2;

		public Game(GameData data)
		{
			_data = data;
		}

		public GameData data
		{
			get { return _data; }
		}

		public List<Player> players
		{
			get { return _players; }
		}

		public static int now
		{
			get { return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds; }
		}

		public Player GetPlayer(int id)
		{
			return _players.Find(p => p.id == id);
		}

		public JObject Answer(Call call)
		{
			switch (call.route)
			{
				case "ASSETBUNDLE_INDEX": return AssetBundleIndex(call);
				case "ASSETBUNDLE_URL": return AssetBundleUrl(call);
				case "GAME_FIRSTCONNECTION": return GameFirstConnection(call);
				case "GAME_FACEBOOK": return GameFacebook(call);
				case "GAME_CUSTOMIZE": return GameCustomize(call);
				case "PLAYER_UPDATE": return PlayerUpdate(call);
				case "PLAYER_PADDOCK": return PlayerPaddock(call);
				case "PLAYER_METRICS_UPDATE": return PlayerMetricsUpdate(call);
				case "PLAYER_ACHIEVEMENT_CLAIM": return PlayerAchievementClaim(call);
				case "PLAYER_COMPETITION_UNLOCK": return PlayerCompetitionUnlock(call);
				case "PLAYER_COMPETITION_START": return PlayerCompetitionStart(call);
				case "PLAYER_COMPETITION_TIMER_SKIP": return PlayerCompetitionTimerSkip(call);
				case "PLAYER_ITEM_INDEX": return PlayerItemIndex(call);
				case "PLAYER_ITEM_CONSUME": return PlayerItemConsume(call);
				case "PLAYER_COMPLETESETS": return PlayerCompleteSets(call);
				case "PLAYER_CUSTOMIZATION_UPDATE": return PlayerCustomizationUpdate(call);
				case "PLAYER_ACTIVITYVISIBILITY_STORE": return PlayerActivityVisibilityStore(call);
				case "PLAYER_CHALLENGE_SCORE_UPDATE": return PlayerChallengeScoreUpdate(call);
				case "PLAYER_CHALLENGE_TIMER_UPDATE": return PlayerChallengeTimerUpdate(call);
				case "PLAYER_CHALLENGE_TIMER_SKIP": return PlayerChallengeTimerSkip(call);
				case "PLAYER_TELEPORT": return PlayerTeleport(call);
				case "HORSE_UPDATE": return HorseUpdate(call);
				case "HORSE_CUSTOMIZATION_UPDATE": return HorseCustomizationUpdate(call);
				case "HORSE_TRAINING": return HorseTraining(call);
				case "HORSE_TRAINING_SKIP": return HorseTrainingSkip(call);
				case "TRAINER_PURCHASE": return TrainerPurchase(call);
				case "SHOP_INDEX": return ShopIndex(call);
				case "SHOP_CYCLIC_INDEX": return CyclicShop(PlayerOf(call, 0), new JObject());
				case "SHOP_VIDEO_SHOWN": return ShopVideoShown(call);
				case "DAILY_VIDEO_SHOWN": return DailyVideoShown(call);
				case "DAILY_REWARD_CLAIM": return DailyRewardClaim(call);
				case "CROSS_REWARD_INDEX": return CrossRewardIndex(call);
				case "GIFT_INDEX": return GiftIndex(call);
				case "GIFT_TAKE": return GiftTake(call);
				case "GIFT_DISCARD": return GiftDiscard(call);
				case "GIFT_OPTIONS": return GiftOptions(call);
				case "GIFT_SEND": return GiftSend(call);
				case "CROSS_REWARD_CLAIM": return CrossRewardClaim(call);
				case "SHOPITEM_PURCHASE": return ShopItemPurchase(call);
				case "SHOPITEM_PURCHASECYCLIC": return ShopItemPurchaseCyclic(call);
				case "SHOPITEM_PURCHASETIMEDPACK": return ShopItemPurchaseTimedPack(call);
				case "SHOPITEM_GETTIMEDPACK": return ShopItemGetTimedPack(call);
				case "SHOPITEM_CONSUMEPACK": return ShopItemConsumePack(call);
				case "SHOPITEM_REFRESH": return ShopItemRefresh(call);
				case "SHOPITEM_UNLOCK": return ShopItemUnlock(call);
				case "SHOPITEM_PURCHASEINAPP": return ShopItemPurchaseInApp(call);
				case "DEBUG_LOG": return DebugLog(call);
				case "PLAYER_PUZZLEPIECE_COLLECT": return PlayerPuzzlePieceCollect(call);
				case "PLAYER_PUZZLETREASURE_COLLECT": return PlayerPuzzleTreasureCollect(call);
				case "PLAYER_HIDDENCOLLECTIBLE_TIMER_UPDATE": return PlayerHiddenCollectibleTimerUpdate(call);
				case "PLAYER_MAP": return PlayerMap(call);
				case "SCRATCHTICKET_INDEX": return ScratchTicketIndex(call);
				case "SCRATCHTICKET_PURCHASE": return ScratchTicketPurchase(call);
				case "SCRATCHTICKET_SCRATCHED": return ScratchTicketScratched(call);
				case "SCRATCHTICKET_TIMER_SKIP": return ScratchTicketTimerSkip(call);
			}
			throw new ServerError(HttpStatusCode.NotImplemented, "no answer for " + call.route);
		}

		#region game

		private JObject DebugLog(Call call)
		{
			_debugLog.Add(Arg(call, "log"));
			return new JObject(new JProperty("lines", _debugLog.Count));
		}

		private JObject AssetBundleIndex(Call call)
		{
			List<AssetBundleData> bundles;
			if (!_data.assetBundles.TryGetValue(call.parameters[0], out bundles))
			{
				bundles = new List<AssetBundleData>();
			}
			JArray list = new JArray();
			foreach (AssetBundleData bundle in bundles)
			{
				list.Add(new JObject(
					new JProperty("url", bundle.url),
					new JProperty("version", bundle.version),
					new JProperty("crc", bundle.crc),
					new JProperty("dependencies", new JArray(bundle.dependencies.ToArray()))));
			}
			return new JObject(new JProperty("version", _data.assetBundleVersion), new JProperty("bundles", list));
		}

		private JObject AssetBundleUrl(Call call)
		{
			int expiration = ArgInt(call, "expiration");
			return new JObject(new JProperty("url", _data.assetBundleUrl), new JProperty("expires_at", now + expiration));
		}

		private JObject GameFirstConnection(Call call)
		{
			string federatedId = Arg(call, "federated_id");
			Player player = FindByFederatedId(federatedId);
			bool firstConnection = player == null;
			if (firstConnection)
			{
				player = CreatePlayer(federatedId);
			}
			call.player = player;

			JArray horses = new JArray();
			foreach (Horse horse in player.horses)
			{
				horses.Add(HorseJson(horse));
			}
			JArray trainers = new JArray();
			foreach (Trainer trainer in player.trainers)
			{
				trainers.Add(new JObject(new JProperty("id", trainer.id), new JProperty("trainer_index", trainer.index)));
			}
			JArray trainings = new JArray();
			foreach (Training training in player.trainings)
			{
				trainings.Add(new JObject(
					new JProperty("id", training.id),
					new JProperty("horse_id", training.horseId),
					new JProperty("trainer_id", training.trainerId),
					new JProperty("training_type", training.type),
					new JProperty("created_at", training.start),
					new JProperty("skillpoints", training.skillpoints)));
			}
			JArray challenges = new JArray();
			foreach (Challenge challenge in player.challenges.Values)
			{
				challenges.Add(ChallengeJson(challenge));
			}
			JArray activities = new JArray();
			foreach (KeyValuePair<int, List<int>> map in player.visibleActivities)
			{
				activities.Add(new JObject(new JProperty("map", map.Key), new JProperty("activities", new JArray(map.Value.ToArray()))));
			}
			JArray metrics = new JArray();
			foreach (KeyValuePair<int, int> metric in player.metrics)
			{
				metrics.Add(new JObject(new JProperty("metric", metric.Key), new JProperty("count", metric.Value)));
			}
			JArray achievements = new JArray();
			foreach (KeyValuePair<int, int> achievement in player.achievementLevels)
			{
				achievements.Add(new JObject(new JProperty("achievement_id", achievement.Key), new JProperty("level", achievement.Value)));
			}
			JArray hiddenCollectibles = new JArray();
			foreach (KeyValuePair<int, int> hiddenCollectible in player.hiddenCollectibles)
			{
				hiddenCollectibles.Add(new JObject(new JProperty("hidden_collectible_id", hiddenCollectible.Key), new JProperty("collected_at", hiddenCollectible.Value)));
			}
			JObject playerJson = PlayerJson(player);
			player.resetPosition = false;
			return new JObject(
				new JProperty("first_connection", firstConnection),
				new JProperty("player", playerJson),
				new JProperty("metrics", metrics),
				new JProperty("achievements", achievements),
				new JProperty("horses", horses),
				new JProperty("trainers", trainers),
				new JProperty("trainings", trainings),
				new JProperty("challenges", challenges),
				new JProperty("visible_activities", activities),
				new JProperty("hidden_collectible_timers", hiddenCollectibles),
				new JProperty("hidden_collectible_reset_timestamp", HiddenCollectibleReset()),
				new JProperty("timestamp", now));
		}

		private JObject GameFacebook(Call call)
		{
			string facebookId = Arg(call, "facebook_id");
			string deviceFederatedId = Arg(call, "device_federated_id");
			Player player = FindByFederatedId(OptionalArg(call, "selected_federated_id"));
			if (player == null)
			{
				player = FindByFederatedId(deviceFederatedId);
			}
			if (player == null)
			{
				player = CreatePlayer(deviceFederatedId);
			}
			foreach (Player other in _players)
			{
				if (other.facebookId == facebookId)
				{
					other.facebookId = string.Empty;
				}
			}
			player.facebookId = facebookId;
			call.player = player;
			return new JObject(new JProperty("player", PlayerJson(player)));
		}

		private JObject GameCustomize(Call call)
		{
			Player player = PlayerOf(call, 0);
			Horse horse = player.GetHorse(ArgUInt(call, "horse_id"));
			if (horse == null)
			{
				throw new ServerError(HttpStatusCode.NotFound, "no such horse");
			}
			List<uint> items = ItemList(call, "items");
			horse.name = Arg(call, "horse_name");
			horse.items = GearOf(items, ItemOwner.HORSE, false);
			player.riderItems = GearOf(items, ItemOwner.RIDER, false);
			player.activeHorseId = horse.id;
			return new JObject(new JProperty("player", PlayerJson(player)));
		}

		#endregion

		#region player

		private JObject PlayerUpdate(Call call)
		{
			Player player = PlayerOf(call, 0);
			bool succeeded = (int)player.profile["story_quest_state"] == STORY_QUEST_SUCCESS;
			foreach (JProperty arg in call.args.Properties())
			{
				if (arg.Name == "active_horse_id")
				{
					Horse horse = player.GetHorse(ArgUInt(call, arg.Name));
					if (horse == null)
					{
						throw new ServerError(HttpStatusCode.NotFound, "no such horse");
					}
					player.activeHorseId = horse.id;
					continue;
				}
				if (player.profile.Property(arg.Name) == null)
				{
					throw new ServerError(HttpStatusCode.BadRequest, "no player field " + arg.Name);
				}
				string text = (string)arg.Value;
				int number;
				bool flag;
				if (text == "null")
				{
					player.profile[arg.Name] = JValue.CreateNull();
				}
				else if (int.TryParse(text, out number))
				{
					player.profile[arg.Name] = number;
				}
				else if (bool.TryParse(text, out flag))
				{
					player.profile[arg.Name] = flag;
				}
				else
				{
					player.profile[arg.Name] = text;
				}
			}
			int[] rewards;
			if (!succeeded && (int)player.profile["story_quest_state"] == STORY_QUEST_SUCCESS && _data.storyQuestRewards.TryGetValue((int)player.profile["story_quest_id"], out rewards))
			{
				player.softCurrency += rewards[0];
				player.hardCurrency += rewards[1];
				if (rewards[2] >= 0)
				{
					player.AddItem((uint)rewards[2], 1);
				}
			}
			return new JObject(new JProperty("player", PlayerJson(player)));
		}

		private JObject PlayerTeleport(Call call)
		{
			Player player = PlayerOf(call, 0);
			Pay(player, _data.teleportSoftCurrencyCost, 0);
			return Currencies(player);
		}

		private JObject PlayerMetricsUpdate(Call call)
		{
			Player player = PlayerOf(call, 0);
			foreach (JProperty arg in call.args.Properties())
			{
				int metric;
				int count;
				if (!int.TryParse(arg.Name, out metric) || !int.TryParse((string)arg.Value, out count))
				{
					throw new ServerError(HttpStatusCode.BadRequest, "bad metric " + arg.Name);
				}
				player.metrics[metric] = count;
			}
			return new JObject();
		}

		private JObject PlayerItemIndex(Call call)
		{
			Player player = PlayerOf(call, 0);
			JArray items = new JArray();
			foreach (KeyValuePair<uint, int> item in player.items)
			{
				if (item.Value > 0)
				{
					items.Add(new JObject(new JProperty("item_id", item.Key), new JProperty("quantity", item.Value)));
				}
			}
			foreach (KeyValuePair<uint, ItemData> item in _data.items)
			{
				if (item.Value.defaultItem && !player.items.ContainsKey(item.Key))
				{
					items.Add(new JObject(new JProperty("item_id", item.Key), new JProperty("quantity", 1)));
				}
			}
			JArray horses = new JArray();
			foreach (Horse horse in player.horses)
			{
				horses.Add(new JObject(new JProperty("id", horse.id), new JProperty("items", Worn(horse.items, ItemOwner.HORSE))));
			}
			return new JObject(
				new JProperty("player_items", items),
				new JProperty("rider", new JObject(new JProperty("items", Worn(player.riderItems, ItemOwner.RIDER)))),
				new JProperty("horses", horses));
		}

		// Every player owns the default items; an owner wears the default item of each category it wears nothing else in.
		private JArray Worn(List<uint> itemIds, ItemOwner owner)
		{
			List<uint> worn = itemIds.FindAll(itemId => !_data.items[itemId].defaultItem || !Covers(itemIds, itemId, false));
			foreach (KeyValuePair<uint, ItemData> item in _data.items)
			{
				if (item.Value.defaultItem && item.Value.owner == owner && !Covers(worn, item.Key, true))
				{
					worn.Add(item.Key);
				}
			}
			return new JArray(worn.ToArray());
		}

		// Whether one of the items (a default one too, or not) is of the given item's category.
		private bool Covers(List<uint> itemIds, uint itemId, bool defaults)
		{
			int subCategory = _data.items[itemId].subCategory;
			return itemIds.Exists(other => (defaults || !_data.items[other].defaultItem) && _data.items[other].subCategory == subCategory);
		}

		private JObject PlayerItemConsume(Call call)
		{
			Player player = PlayerOf(call, 0);
			uint itemId = ParameterUInt(call, 1);
			int owned;
			if (!player.items.TryGetValue(itemId, out owned) || owned < 1)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "item " + itemId + " not owned");
			}
			player.items[itemId] = owned - 1;
			return new JObject(new JProperty("quantity", owned - 1));
		}

		private JObject PlayerAchievementClaim(Call call)
		{
			Player player = PlayerOf(call, 0);
			int achievementId = (int)ParameterUInt(call, 1);
			AchievementData achievement;
			if (!_data.achievements.TryGetValue(achievementId, out achievement))
			{
				throw new ServerError(HttpStatusCode.NotFound, "no achievement " + achievementId);
			}
			int level;
			int nextLevel = player.achievementLevels.TryGetValue(achievementId, out level) ? level + 1 : 0;
			int count;
			player.metrics.TryGetValue(achievement.metric, out count);
			if (nextLevel >= achievement.requirements.Length || count < achievement.requirements[nextLevel])
			{
				throw new ServerError(HttpStatusCode.BadRequest, "achievement " + achievementId + " has no level to claim");
			}
			player.achievementLevels[achievementId] = nextLevel;
			player.hardCurrency += achievement.rewards[nextLevel];
			return new JObject(
				new JProperty("achievement_id", achievementId),
				new JProperty("level", nextLevel),
				new JProperty("hard_currency", player.hardCurrency));
		}

		#region competitions

		private JObject PlayerCompetitionUnlock(Call call)
		{
			Player player = PlayerOf(call, 0);
			CompetitionData competition = CompetitionOf(call);
			PlayerCompetition state = PlayerCompetitionOf(player, (int)ParameterUInt(call, 1));
			if (state.unlocked || competition.unlockCost <= 0)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "competition already open");
			}
			Pay(player, 0, competition.unlockCost);
			state.unlocked = true;
			return new JObject(new JProperty("hard_currency", player.hardCurrency));
		}

		private JObject PlayerCompetitionStart(Call call)
		{
			Player player = PlayerOf(call, 0);
			CompetitionData competition = CompetitionOf(call);
			PlayerCompetition state = PlayerCompetitionOf(player, (int)ParameterUInt(call, 1));
			if (competition.unlockCost > 0 && !state.unlocked)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "competition locked");
			}
			if (state.lastPlay > 0 && now < state.lastPlay + competition.retryDelay)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "competition still waiting");
			}
			state.lastPlay = now;
			return new JObject(new JProperty("last_play", state.lastPlay));
		}

		private JObject PlayerCompetitionTimerSkip(Call call)
		{
			Player player = PlayerOf(call, 0);
			CompetitionData competition = CompetitionOf(call);
			PlayerCompetition state = PlayerCompetitionOf(player, (int)ParameterUInt(call, 1));
			int left = state.lastPlay + competition.retryDelay - now;
			if (state.lastPlay <= 0 || left <= 0)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "no wait to skip");
			}
			Pay(player, 0, SkipCost(left));
			state.lastPlay = 0;
			return new JObject(new JProperty("hard_currency", player.hardCurrency));
		}

		private CompetitionData CompetitionOf(Call call)
		{
			CompetitionData competition;
			if (!_data.competitions.TryGetValue((int)ParameterUInt(call, 1), out competition))
			{
				throw new ServerError(HttpStatusCode.NotFound, "no such competition");
			}
			return competition;
		}

		private static PlayerCompetition PlayerCompetitionOf(Player player, int competitionId)
		{
			PlayerCompetition state;
			if (!player.competitions.TryGetValue(competitionId, out state))
			{
				state = new PlayerCompetition();
				player.competitions[competitionId] = state;
			}
			return state;
		}

		#endregion

		private JObject PlayerCompleteSets(Call call)
		{
			Player player = PlayerOf(call, 0);
			Dictionary<int, bool> sets = new Dictionary<int, bool>();
			foreach (KeyValuePair<uint, ItemData> item in _data.items)
			{
				if (item.Value.setId != 0)
				{
					bool complete;
					if (!sets.TryGetValue(item.Value.setId, out complete))
					{
						complete = true;
					}
					int owned;
					player.items.TryGetValue(item.Key, out owned);
					sets[item.Value.setId] = complete && owned > 0;
				}
			}
			JArray completeSets = new JArray();
			foreach (KeyValuePair<int, bool> set in sets)
			{
				if (set.Value)
				{
					completeSets.Add(set.Key);
				}
			}
			return new JObject(new JProperty("sets", completeSets));
		}

		private JObject PlayerCustomizationUpdate(Call call)
		{
			Player player = PlayerOf(call, 0);
			player.riderItems = GearOf(ItemList(call, "items"), ItemOwner.RIDER, true);
			return new JObject(new JProperty("items", new JArray(player.riderItems.ToArray())));
		}

		private JObject PlayerActivityVisibilityStore(Call call)
		{
			Player player = PlayerOf(call, 0);
			int activityId = ArgInt(call, "activity_id");
			int map = ArgInt(call, "map");
			List<int> activities;
			if (!player.visibleActivities.TryGetValue(map, out activities))
			{
				activities = new List<int>();
				player.visibleActivities[map] = activities;
			}
			if (!activities.Contains(activityId))
			{
				activities.Add(activityId);
			}
			return new JObject(new JProperty("map", map), new JProperty("activities", new JArray(activities.ToArray())));
		}

		#endregion

		#region challenges

		private JObject PlayerChallengeScoreUpdate(Call call)
		{
			Player player = PlayerOf(call, 0);
			Challenge challenge = ChallengeOf(call, player);
			challenge.score = ArgInt(call, "score");
			challenge.lastPlay = now;
			if (call.args["item_reward_id"] != null)
			{
				player.AddItem(ArgUInt(call, "item_reward_id"), 1);
			}
			if (call.args["soft_currency"] != null)
			{
				player.softCurrency += ArgInt(call, "soft_currency");
			}
			if (call.args["hard_currency"] != null)
			{
				player.hardCurrency += ArgInt(call, "hard_currency");
			}
			JObject answer = Currencies(player);
			answer["challenge"] = ChallengeJson(challenge);
			return answer;
		}

		private JObject PlayerChallengeTimerUpdate(Call call)
		{
			Challenge challenge = ChallengeOf(call, PlayerOf(call, 0));
			challenge.lastPlay = now;
			return new JObject(new JProperty("challenge", ChallengeJson(challenge)));
		}

		private JObject PlayerChallengeTimerSkip(Call call)
		{
			Player player = PlayerOf(call, 0);
			Challenge challenge = ChallengeOf(call, player);
			int repeatTime;
			_data.challengeRepeatTimes.TryGetValue(challenge.id, out repeatTime);
			int left = challenge.lastPlay + repeatTime - now;
			if (challenge.lastPlay <= 0 || left <= 0)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "no wait to skip");
			}
			Pay(player, 0, SkipCost(left));
			challenge.lastPlay = 0;
			return new JObject(new JProperty("hard_currency", player.hardCurrency), new JProperty("challenge", ChallengeJson(challenge)));
		}

		#endregion

		#region horses

		private JObject HorseUpdate(Call call)
		{
			Horse horse;
			Player player = PlayerOfHorse(call, out horse);
			foreach (JProperty arg in call.args.Properties())
			{
				switch (arg.Name)
				{
					case "name": horse.name = (string)arg.Value; break;
					case "skillpoints": horse.skillpoints = SkillPoints(call, arg.Name); break;
					case "tier": horse.tier = ArgInt(call, arg.Name); break;
					case "stamp_mask": BuyStamps(player, horse, ArgInt(call, arg.Name), Flag(call, "bought")); break;
					case "bought": break;
					case "confidence": horse.confidence = ArgInt(call, arg.Name); break;
					case "in_paddock": horse.inPaddock = Flag(call, arg.Name); break;
					default: throw new ServerError(HttpStatusCode.BadRequest, "no horse field " + arg.Name);
				}
			}
			return HorseJson(horse);
		}

		private void BuyStamps(Player player, Horse horse, int stampMask, bool bought)
		{
			int cost = 0;
			foreach (KeyValuePair<int, int> stamp in _data.stampCosts)
			{
				if (bought && (stampMask & ~horse.stampMask & stamp.Key) != 0)
				{
					cost += stamp.Value;
				}
			}
			Pay(player, cost, 0);
			horse.stampMask = stampMask;
		}

		private JObject HorseCustomizationUpdate(Call call)
		{
			Horse horse;
			PlayerOfHorse(call, out horse);
			horse.items = GearOf(ItemList(call, "items"), ItemOwner.HORSE, true);
			return new JObject(new JProperty("id", horse.id), new JProperty("items", new JArray(horse.items.ToArray())));
		}

		private JObject HorseTraining(Call call)
		{
			Horse horse;
			Player player = PlayerOfHorse(call, out horse);
			uint trainerId = ParameterUInt(call, 1);
			if (player.trainers.Find(t => t.id == trainerId) == null)
			{
				throw new ServerError(HttpStatusCode.NotFound, "no such trainer");
			}
			if (player.trainings.Exists(t => t.trainerId == trainerId || t.horseId == horse.id))
			{
				throw new ServerError(HttpStatusCode.BadRequest, "trainer or horse already training");
			}
			int skillpoints = ArgInt(call, "skillpoints");
			int type = ArgInt(call, "type");
			if (skillpoints <= 0 || type < 0 || type >= horse.skillpoints.Length)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "bad training");
			}
			bool tutorial = Flag(call, "tutorial");
			Pay(player, tutorial ? 0 : (int)Math.Ceiling(skillpoints * _data.trainingSkillpointCost), 0);

			Training training = new Training();
			training.id = _nextTrainingId++;
			training.horseId = horse.id;
			training.trainerId = trainerId;
			training.type = type;
			training.skillpoints = skillpoints;
			training.start = now;
			training.duration = (int)Math.Ceiling(skillpoints * _data.trainingSkillpointDuration);
			player.trainings.Add(training);

			if (player.activeHorseId == horse.id)
			{
				Horse free = player.horses.Find(h => !player.trainings.Exists(t => t.horseId == h.id));
				if (free != null)
				{
					player.activeHorseId = free.id;
				}
			}
			return new JObject(
				new JProperty("horse_training_id", training.id),
				new JProperty("trainer_id", trainerId),
				new JProperty("soft_currency", player.softCurrency),
				new JProperty("active_horse_id", player.activeHorseId));
		}

		private JObject HorseTrainingSkip(Call call)
		{
			Horse horse;
			Player player = PlayerOfHorse(call, out horse);
			uint trainingId = ParameterUInt(call, 1);
			Training training = player.trainings.Find(t => t.id == trainingId && t.horseId == horse.id);
			if (training == null)
			{
				throw new ServerError(HttpStatusCode.NotFound, "no such training");
			}
			bool skip = Flag(call, "skip");
			if (skip)
			{
				Pay(player, 0, Flag(call, "tutorial") ? 0 : SkipCost(training.end - now));
			}
			else if (now < training.end)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "training not over");
			}
			horse.skillpoints[training.type] += training.skillpoints;
			player.trainings.Remove(training);

			JObject answer = new JObject(new JProperty("skillpoints", new JArray(horse.skillpoints)));
			if (skip)
			{
				answer["hard_currency"] = player.hardCurrency;
			}
			return answer;
		}

		private JObject TrainerPurchase(Call call)
		{
			Player player = PlayerOf(call, 0);
			int index = ArgInt(call, "trainer_index");
			if (player.trainers.Exists(t => t.index == index))
			{
				throw new ServerError(HttpStatusCode.BadRequest, "trainer already bought");
			}
			Pay(player, 0, _data.trainerPurchaseCost);
			Trainer trainer = new Trainer(_nextTrainerId++, index);
			player.trainers.Add(trainer);
			return new JObject(
				new JProperty("trainer_id", trainer.id),
				new JProperty("trainer_index", trainer.index),
				new JProperty("hard_currency", player.hardCurrency));
		}

		#endregion

		#region shop

		private JObject ShopIndex(Call call)
		{
			Player player = PlayerOf(call, 0);
			JArray items = new JArray();
			foreach (ShopItem item in _data.shopItems.Values)
			{
				if (!item.cyclic)
				{
					JObject json = new JObject(new JProperty("item_id", item.itemId), new JProperty("discount", item.discount));
					if (!string.IsNullOrEmpty(item.identifier))
					{
						json["identifier"] = item.identifier;
					}
					items.Add(json);
				}
			}
			foreach (ShopItem item in _data.shopItems.Values)
			{
				if (item.cyclic)
				{
					items.Add(new JObject(new JProperty("item_id", item.itemId), new JProperty("discount", item.discount)));
				}
			}
			JObject answer = new JObject(
				new JProperty("shop_items", items),
				new JProperty("sales_expiration_delay", Math.Max(0, _data.salesEndDate - now)));
			return CyclicShop(player, answer);
		}

		private JObject ShopVideoShown(Call call)
		{
			Player player = PlayerOf(call, 0);
			player.hardCurrency += _data.shopVideoHardCurrency;
			player.videoRewardedShown = VideoRewardedShownToday(player) + 1;
			return new JObject(new JProperty("hard_currency", player.hardCurrency), new JProperty("video_rewarded_shown", player.videoRewardedShown));
		}

		private static int VideoRewardedShownToday(Player player)
		{
			int today = now / 86400;
			if (player.videoRewardedDay != today)
			{
				player.videoRewardedDay = today;
				player.videoRewardedShown = 0;
			}
			return player.videoRewardedShown;
		}

		private JObject DailyVideoShown(Call call)
		{
			Player player = PlayerOf(call, 0);
			int today = now / 86400;
			if (player.dailyVideoDay != today)
			{
				player.dailyVideoDay = today;
				player.hardCurrency += _data.dailyVideoHardCurrency;
			}
			return Currencies(player);
		}

		private JObject DailyRewardClaim(Call call)
		{
			Player player = PlayerOf(call, 0);
			int today = now / 86400;
			int day = -1;
			if (player.dailyRewardDay != today)
			{
				int cycleLength = _data.dailyRewardSoftCurrency.Length;
				bool following = player.dailyRewardDay == today - 1 && player.dailyRewardCycleDay < cycleLength - 1;
				day = following ? player.dailyRewardCycleDay + 1 : 0;
				player.dailyRewardDay = today;
				player.dailyRewardCycleDay = day;
				player.softCurrency += _data.dailyRewardSoftCurrency[day];
				player.hardCurrency += _data.dailyRewardHardCurrency[day];
			}
			JObject answer = Currencies(player);
			answer.Add("day", day);
			return answer;
		}

		private JObject GiftIndex(Call call)
		{
			Player player = PlayerOf(call, 0);
			JArray gifts = new JArray();
			foreach (Gift gift in player.gifts)
			{
				gifts.Add(GiftJson(gift));
			}
			return new JObject(new JProperty("gifts", gifts), new JProperty("options", player.giftBoxOptions));
		}

		private JObject GiftTake(Call call)
		{
			Player player = PlayerOf(call, 0);
			Gift gift = GiftOf(call, player);
			player.gifts.Remove(gift);
			player.AddItem(gift.itemId, 1);
			return new JObject(new JProperty("gift", GiftJson(gift)));
		}

		private JObject GiftDiscard(Call call)
		{
			Player player = PlayerOf(call, 0);
			Gift gift = GiftOf(call, player);
			player.gifts.Remove(gift);
			return new JObject(new JProperty("gift", GiftJson(gift)));
		}

		private JObject GiftOptions(Call call)
		{
			Player player = PlayerOf(call, 0);
			player.giftBoxOptions = ArgInt(call, "options");
			return new JObject(new JProperty("options", player.giftBoxOptions));
		}

		private JObject GiftSend(Call call)
		{
			Player player = PlayerOf(call, 0);
			Player receiver = GetPlayer(ArgInt(call, "receiver_id"));
			if (receiver == null || receiver == player)
			{
				throw new ServerError(HttpStatusCode.NotFound, "no such receiver");
			}
			string source = Arg(call, "source");
			uint itemId = source == "cyclic" ? CyclicSlotOf(call, player).itemId : ArgUInt(call, "item_id");
			ItemData itemData;
			_data.items.TryGetValue(itemId, out itemData);
			string error = "NONE";
			if (_data.giftBoxCapacity > 0 && receiver.gifts.Count >= _data.giftBoxCapacity)
			{
				error = "BOX_FULL";
			}
			else if (itemData != null && (receiver.giftBoxOptions & (1 << itemData.mainCategory)) != 0)
			{
				error = "UNALLOWED_CATEGORY";
			}
			JObject answer = Currencies(player);
			answer.Add("error", error);
			if (error != "NONE")
			{
				return answer;
			}
			if (source == "inventory")
			{
				int owned;
				player.items.TryGetValue(itemId, out owned);
				if (owned <= 0)
				{
					throw new ServerError(HttpStatusCode.BadRequest, "item " + itemId + " not owned");
				}
				player.items[itemId] = owned - 1;
			}
			else if (source == "store")
			{
				ShopItem item;
				if (!_data.shopItems.TryGetValue(itemId, out item) || !string.IsNullOrEmpty(item.identifier))
				{
					throw new ServerError(HttpStatusCode.BadRequest, "item " + itemId + " not sold for currency");
				}
				Pay(player, item);
			}
			else if (source == "cyclic")
			{
				CyclicSlot slot = CyclicSlotOf(call, player);
				ShopItem item = _data.shopItems[slot.itemId];
				Pay(player, item);
				slot.available = false;
			}
			else
			{
				throw new ServerError(HttpStatusCode.BadRequest, "bad source " + source);
			}
			Gift gift = new Gift();
			gift.id = _nextGiftId++;
			gift.senderId = player.id;
			gift.senderName = (string)player.profile["name"];
			gift.itemId = itemId;
			receiver.gifts.Add(gift);
			answer = Currencies(player);
			answer.Add("error", error);
			answer.Add("gift_id", gift.id);
			return answer;
		}

		private static CyclicSlot CyclicSlotOf(Call call, Player player)
		{
			int index = ArgInt(call, "index");
			if (index < 0 || index >= player.cyclicSlots.Count || index > player.cyclicUnlocked || !player.cyclicSlots[index].available)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "slot " + index + " can't be bought");
			}
			return player.cyclicSlots[index];
		}

		private static Gift GiftOf(Call call, Player player)
		{
			int giftId = (int)ParameterUInt(call, 1);
			Gift gift = player.gifts.Find(g => g.id == giftId);
			if (gift == null)
			{
				throw new ServerError(HttpStatusCode.NotFound, "no such gift");
			}
			return gift;
		}

		private static JObject GiftJson(Gift gift)
		{
			return new JObject(
				new JProperty("id", gift.id),
				new JProperty("sender_id", gift.senderId),
				new JProperty("sender_name", gift.senderName),
				new JProperty("item_id", gift.itemId));
		}

		private JObject CrossRewardIndex(Call call)
		{
			Player player = PlayerOf(call, 0);
			JArray rewards = new JArray();
			foreach (PlayerCrossReward reward in player.crossRewards.Values)
			{
				rewards.Add(CrossRewardJson(reward));
			}
			return new JObject(new JProperty("cross_rewards", rewards));
		}

		private JObject CrossRewardClaim(Call call)
		{
			Player player = PlayerOf(call, 0);
			int questId = (int)ParameterUInt(call, 1);
			CrossRewardData data;
			if (!_data.crossRewards.TryGetValue(questId, out data))
			{
				return new JObject(new JProperty("cross_rewards", new JArray()));
			}
			PlayerCrossReward reward;
			if (!player.crossRewards.TryGetValue(questId, out reward))
			{
				reward = new PlayerCrossReward();
				reward.questId = questId;
				reward.code = string.Format("{0:X4}{1:X6}", questId, player.id);
				reward.endDate = now + data.duration;
				player.crossRewards[questId] = reward;
			}
			return new JObject(new JProperty("cross_rewards", new JArray(CrossRewardJson(reward))));
		}

		private JObject CrossRewardJson(PlayerCrossReward reward)
		{
			CrossRewardData data;
			_data.crossRewards.TryGetValue(reward.questId, out data);
			return new JObject(
				new JProperty("quest_id", reward.questId),
				new JProperty("code", reward.code),
				new JProperty("timestamp", reward.endDate),
				new JProperty("name_file", data != null ? data.nameFile : string.Empty),
				new JProperty("name_key", data != null ? data.nameKey : string.Empty));
		}

		private JObject ShopItemPurchase(Call call)
		{
			Player player = PlayerOf(call, 0);
			List<uint> itemIds = ItemList(call, "item_ids");
			int soft = 0;
			int hard = 0;
			foreach (uint itemId in itemIds)
			{
				ShopItem item;
				if (!_data.shopItems.TryGetValue(itemId, out item) || !string.IsNullOrEmpty(item.identifier))
				{
					throw new ServerError(HttpStatusCode.BadRequest, "item " + itemId + " not sold for currency");
				}
				soft += item.Cost(_data.items[itemId].softPrice);
				hard += item.Cost(_data.items[itemId].hardPrice);
			}
			if (!Flag(call, "tutorial"))
			{
				Pay(player, soft, hard);
			}
			foreach (uint itemId in itemIds)
			{
				player.AddItem(itemId, 1);
			}
			return Currencies(player);
		}

		private JObject ShopItemPurchaseCyclic(Call call)
		{
			Player player = PlayerOf(call, 0);
			int index = ArgInt(call, "index");
			if (index < 0 || index >= player.cyclicSlots.Count || index > player.cyclicUnlocked || !player.cyclicSlots[index].available)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "slot " + index + " can't be bought");
			}
			CyclicSlot slot = player.cyclicSlots[index];
			ShopItem item = _data.shopItems[slot.itemId];
			Pay(player, item);
			player.AddItem(slot.itemId, 1);
			slot.available = false;
			return Currencies(player);
		}

		private JObject ShopItemPurchaseTimedPack(Call call)
		{
			Player player = PlayerOf(call, 0);
			uint timedPackId = ArgUInt(call, "timed_pack_id");
			string transactionId = Arg(call, "transaction_id");
			if (timedPackId == 0 || timedPackId != player.timedPackId || now >= player.timedPackEndDate)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "timed pack " + timedPackId + " not offered");
			}
			TimedPackData pack = _data.timedPacks.Find(p => p.id == timedPackId);
			player.AddItem(pack.itemPackId, 1);
			player.timedPackId = 0;
			return new JObject(
				new JProperty("timed_pack_id", timedPackId),
				new JProperty("transaction_id", transactionId),
				new JProperty("item_id", pack.itemPackId));
		}

		private JObject ShopItemGetTimedPack(Call call)
		{
			Player player = PlayerOf(call, 0);
			if (player.timedPackId == 0 || now >= player.timedPackEndDate)
			{
				player.timedPackId = 0;
				int storyQuestId = (int)player.profile["story_quest_id"];
				TimedPackData pack = _data.timedPacks.Find(p => storyQuestId >= _data.timedPackUnlockQuest && !player.timedPacksOffered.Contains(p.id));
				if (pack != null)
				{
					player.timedPackId = pack.id;
					player.timedPackEndDate = now + pack.duration;
					player.timedPacksOffered.Add(pack.id);
				}
			}
			JObject answer = new JObject();
			if (player.timedPackId != 0)
			{
				answer["timed_pack"] = new JObject(new JProperty("timed_pack_id", player.timedPackId), new JProperty("end_date", player.timedPackEndDate));
			}
			return answer;
		}

		private JObject ShopItemRefresh(Call call)
		{
			Player player = PlayerOf(call, 0);
			Pay(player, 0, _data.cyclicShopRefreshCost);
			NewCyclicOffer(player);
			return CyclicShop(player, new JObject(new JProperty("hard_currency", player.hardCurrency)));
		}

		private JObject ShopItemUnlock(Call call)
		{
			Player player = PlayerOf(call, 0);
			if (player.cyclicUnlocked + 1 >= player.cyclicSlots.Count)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "no slot to unlock");
			}
			Pay(player, 0, _data.cyclicShopUnlockCost);
			player.cyclicUnlocked++;
			return new JObject(new JProperty("hard_currency", player.hardCurrency), new JProperty("unlocked", player.cyclicUnlocked));
		}

		private JObject CyclicShop(Player player, JObject answer)
		{
			if (player.cyclicSlots.Count == 0 || (_data.cyclicShopDuration > 0 && now >= player.cyclicEndDate))
			{
				NewCyclicOffer(player);
			}
			JArray slots = new JArray();
			foreach (CyclicSlot slot in player.cyclicSlots)
			{
				slots.Add(new JObject(
					new JProperty("item_id", slot.itemId),
					new JProperty("discount", _data.shopItems[slot.itemId].discount),
					new JProperty("available", slot.available)));
			}
			answer["cyclic_shop_items"] = slots;
			answer["unlocked"] = player.cyclicUnlocked;
			answer["end_date"] = player.cyclicEndDate;
			return answer;
		}

		private void NewCyclicOffer(Player player)
		{
			List<uint> pool = new List<uint>();
			foreach (ShopItem item in _data.shopItems.Values)
			{
				if (item.cyclic)
				{
					pool.Add(item.itemId);
				}
			}
			pool.Sort();
			player.cyclicSlots.Clear();
			int count = Math.Min(_data.cyclicShopSlots, pool.Count);
			for (int i = 0; i < count; i++)
			{
				player.cyclicSlots.Add(new CyclicSlot(pool[(player.cyclicOffers * count + i) % pool.Count]));
			}
			player.cyclicOffers++;
			player.cyclicUnlocked = 0;
			player.cyclicEndDate = _data.cyclicShopDuration > 0 ? now + _data.cyclicShopDuration : 0;
		}

		#endregion

		#region helpers

		private Player CreatePlayer(string federatedId)
		{
			Player player = new Player(_nextPlayerId++, Guid.NewGuid().ToString("N"), federatedId);
			player.softCurrency = _data.startSoftCurrency;
			player.hardCurrency = _data.startHardCurrency;
			Horse horse = NewHorse();
			player.horses.Add(horse);
			player.activeHorseId = horse.id;
			for (int i = 0; i < _data.startTrainers; i++)
			{
				player.trainers.Add(new Trainer(_nextTrainerId++, i));
			}
			_players.Add(player);
			return player;
		}

		private Horse NewHorse()
		{
			Horse horse = new Horse(_nextHorseId++);
			horse.skillpoints = (int[])_data.startSkillpoints.Clone();
			foreach (KeyValuePair<uint, ItemData> item in _data.items)
			{
				if (item.Value.defaultItem && item.Value.owner == ItemOwner.HORSE)
				{
					horse.items.Add(item.Key);
				}
			}
			return horse;
		}

		private Player FindByFederatedId(string federatedId)
		{
			if (string.IsNullOrEmpty(federatedId))
			{
				return null;
			}
			return _players.Find(p => p.federatedId == federatedId);
		}

		private Player PlayerOf(Call call, int index)
		{
			int id;
			if (!int.TryParse(call.parameters[index], out id))
			{
				throw new ServerError(HttpStatusCode.BadRequest, "bad player id");
			}
			Player player = GetPlayer(id);
			if (player == null)
			{
				throw new ServerError(HttpStatusCode.NotFound, "no such player");
			}
			return Authorize(call, player);
		}

		private Player PlayerOfHorse(Call call, out Horse horse)
		{
			uint horseId = ParameterUInt(call, 0);
			foreach (Player player in _players)
			{
				horse = player.GetHorse(horseId);
				if (horse != null)
				{
					return Authorize(call, player);
				}
			}
			throw new ServerError(HttpStatusCode.NotFound, "no such horse");
		}

		private static Player Authorize(Call call, Player player)
		{
			if (!string.IsNullOrEmpty(call.authorization) && call.authorization != player.token)
			{
				throw new ServerError(HttpStatusCode.Unauthorized, "not this player's token");
			}
			call.player = player;
			return player;
		}

		private static Challenge ChallengeOf(Call call, Player player)
		{
			int id;
			if (!int.TryParse(call.parameters[1], out id))
			{
				throw new ServerError(HttpStatusCode.BadRequest, "bad challenge id");
			}
			Challenge challenge;
			if (!player.challenges.TryGetValue(id, out challenge))
			{
				challenge = new Challenge(id);
				player.challenges[id] = challenge;
			}
			return challenge;
		}

		private static void Pay(Player player, int soft, int hard)
		{
			if (player.softCurrency < soft || player.hardCurrency < hard)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "not enough currency");
			}
			player.softCurrency -= soft;
			player.hardCurrency -= hard;
		}

		private void Pay(Player player, ShopItem item)
		{
			Pay(player, item.Cost(_data.items[item.itemId].softPrice), item.Cost(_data.items[item.itemId].hardPrice));
		}

		private int SkipCost(int secondsLeft)
		{
			return Math.Max(1, (secondsLeft + _data.skipSecondsPerHardCurrency - 1) / _data.skipSecondsPerHardCurrency);
		}

		private List<uint> GearOf(List<uint> itemIds, ItemOwner owner, bool strict)
		{
			List<uint> gear = new List<uint>();
			foreach (uint itemId in itemIds)
			{
				ItemData item;
				if (!_data.items.TryGetValue(itemId, out item) || (strict && item.owner != owner))
				{
					throw new ServerError(HttpStatusCode.BadRequest, "item " + itemId + " is no " + owner + " gear");
				}
				if (item.owner == owner)
				{
					gear.Add(itemId);
				}
			}
			return gear;
		}

		private static JObject PlayerJson(Player player)
		{
			JObject json = new JObject(player.profile);
			json["id"] = player.id;
			json["active_horse_id"] = player.activeHorseId;
			json["video_rewarded_shown"] = VideoRewardedShownToday(player);
			json["facebookId"] = player.facebookId;
			json["reset_position"] = player.resetPosition;
			json["soft_currency"] = player.softCurrency;
			json["hard_currency"] = player.hardCurrency;
			json["puzzle_pieces"] = new JArray(player.puzzlePieces.ToArray());
			return json;
		}

		private static JObject HorseJson(Horse horse)
		{
			return new JObject(
				new JProperty("id", horse.id),
				new JProperty("name", horse.name),
				new JProperty("skillpoints", new JArray(horse.skillpoints)),
				new JProperty("tier", horse.tier),
				new JProperty("stamp_mask", horse.stampMask),
				new JProperty("confidence", horse.confidence),
				new JProperty("in_paddock", horse.inPaddock));
		}

		private static int[] SkillPoints(Call call, string key)
		{
			List<int> skillpoints = new List<int>();
			try
			{
				foreach (JToken skillpoint in JArray.Parse(Arg(call, key)))
				{
					skillpoints.Add((int)skillpoint);
				}
			}
			catch (Exception e)
			{
				if (e is ServerError)
				{
					throw;
				}
				throw new ServerError(HttpStatusCode.BadRequest, "bad " + key);
			}
			if (skillpoints.Count != 3)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "bad " + key);
			}
			return skillpoints.ToArray();
		}

		private static JObject ChallengeJson(Challenge challenge)
		{
			return new JObject(new JProperty("id", challenge.id), new JProperty("score", challenge.score), new JProperty("last_play", challenge.lastPlay));
		}

		private JObject ShopItemConsumePack(Call call)
		{
			Player player = PlayerOf(call, 0);
			uint packId = ArgUInt(call, "item_pack_id");
			ItemPackData pack;
			int owned;
			player.items.TryGetValue(packId, out owned);
			if (!_data.itemPacks.TryGetValue(packId, out pack) || owned < 1)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "item pack " + packId + " not owned");
			}
			player.items[packId] = owned - 1;
			foreach (KeyValuePair<uint, int> item in pack.items)
			{
				player.AddItem(item.Key, item.Value);
			}
			player.softCurrency += pack.softCurrency;
			player.hardCurrency += pack.hardCurrency;
			JArray horses = new JArray();
			if (pack.horseId != 0)
			{
				Horse horse = NewHorse();
				player.horses.Add(horse);
				JObject json = HorseJson(horse);
				json["items"] = new JArray(horse.items.ToArray());
				horses.Add(json);
			}
			JObject answer = Currencies(player);
			answer["horses"] = horses;
			return answer;
		}

		private static JObject Currencies(Player player)
		{
			return new JObject(new JProperty("soft_currency", player.softCurrency), new JProperty("hard_currency", player.hardCurrency));
		}

		private static string OptionalArg(Call call, string key)
		{
			JToken value = call.args[key];
			return value == null ? null : (string)value;
		}

		private static string Arg(Call call, string key)
		{
			string value = OptionalArg(call, key);
			if (value == null)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "missing " + key);
			}
			return value;
		}

		private static int ArgInt(Call call, string key)
		{
			int value;
			if (!int.TryParse(Arg(call, key), out value))
			{
				throw new ServerError(HttpStatusCode.BadRequest, "bad " + key);
			}
			return value;
		}

		private static uint ArgUInt(Call call, string key)
		{
			uint value;
			if (!uint.TryParse(Arg(call, key), out value))
			{
				throw new ServerError(HttpStatusCode.BadRequest, "bad " + key);
			}
			return value;
		}

		private static bool Flag(Call call, string key)
		{
			string value = OptionalArg(call, key);
			return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
		}

		private static uint ParameterUInt(Call call, int index)
		{
			uint value;
			if (!uint.TryParse(call.parameters[index], out value))
			{
				throw new ServerError(HttpStatusCode.BadRequest, "bad url parameter " + call.parameters[index]);
			}
			return value;
		}

		private static List<uint> ItemList(Call call, string key)
		{
			List<uint> itemIds = new List<uint>();
			try
			{
				foreach (JToken itemId in JArray.Parse(Arg(call, key)))
				{
					itemIds.Add((uint)itemId);
				}
			}
			catch (Exception e)
			{
				if (e is ServerError)
				{
					throw;
				}
				throw new ServerError(HttpStatusCode.BadRequest, "bad " + key);
			}
			return itemIds;
		}

		#endregion

		#region puzzle pieces

		private JObject PlayerPuzzlePieceCollect(Call call)
		{
			Player player = PlayerOf(call, 0);
			uint pieceId = (uint)ArgInt(call, "puzzle_piece_id");
			if (!_data.puzzlePieces.Contains(pieceId))
			{
				throw new ServerError(HttpStatusCode.NotFound, "no puzzle piece " + pieceId);
			}
			if (player.puzzlePieces.Contains(pieceId))
			{
				throw new ServerError(HttpStatusCode.BadRequest, "puzzle piece " + pieceId + " already collected");
			}
			player.puzzlePieces.Add(pieceId);
			return new JObject(new JProperty("puzzle_pieces", new JArray(player.puzzlePieces.ToArray())));
		}

		private JObject PlayerPuzzleTreasureCollect(Call call)
		{
			Player player = PlayerOf(call, 0);
			if ((int)player.profile["puzzle_treasure_collected"] != 0 || _data.puzzlePieces.Exists(piece => !player.puzzlePieces.Contains(piece)))
			{
				throw new ServerError(HttpStatusCode.BadRequest, "no puzzle treasure to collect");
			}
			player.profile["puzzle_treasure_collected"] = 1;
			Loot(player, _data.puzzleTreasureLootTable);
			JObject answer = Currencies(player);
			answer.Add("puzzle_treasure_collected", 1);
			return answer;
		}

		#endregion

		#region hidden collectibles and maps

		private static int HiddenCollectibleReset()
		{
			return now - now % 86400;
		}

		private static bool CollectedSinceReset(Player player, int hiddenCollectibleId)
		{
			int collectedAt;
			return player.hiddenCollectibles.TryGetValue(hiddenCollectibleId, out collectedAt) && collectedAt >= HiddenCollectibleReset();
		}

		private JObject PlayerHiddenCollectibleTimerUpdate(Call call)
		{
			Player player = PlayerOf(call, 0);
			int id = (int)ParameterUInt(call, 1);
			HiddenCollectibleData hiddenCollectible;
			if (!_data.hiddenCollectibles.TryGetValue(id, out hiddenCollectible))
			{
				throw new ServerError(HttpStatusCode.NotFound, "no hidden collectible " + id);
			}
			if (CollectedSinceReset(player, id))
			{
				throw new ServerError(HttpStatusCode.BadRequest, "hidden collectible " + id + " already collected");
			}
			player.hiddenCollectibles[id] = now;
			Loot(player, hiddenCollectible.lootTableId);
			bool all = true;
			foreach (KeyValuePair<int, HiddenCollectibleData> other in _data.hiddenCollectibles)
			{
				all &= other.Value.map != hiddenCollectible.map || CollectedSinceReset(player, other.Key);
			}
			if (all)
			{
				Loot(player, _data.collectAllLootTables[hiddenCollectible.map]);
			}
			JObject answer = Currencies(player);
			answer.Add("hidden_collectible_id", id);
			answer.Add("collected_at", player.hiddenCollectibles[id]);
			return answer;
		}

		private void Loot(Player player, int lootTableId)
		{
			LootTable lootTable = _data.lootTables[lootTableId];
			player.softCurrency += lootTable.softCurrency;
			player.hardCurrency += lootTable.hardCurrency;
		}

		private JObject PlayerMap(Call call)
		{
			Player player = PlayerOf(call, 0);
			int map = (int)ParameterUInt(call, 1);
			List<int> activities;
			player.visibleActivities.TryGetValue(map, out activities);
			return new JObject(new JProperty("map", map), new JProperty("activities", new JArray(activities == null ? new int[0] : activities.ToArray())));
		}

		#endregion

		#region scratch tickets

		private const int GOLDEN_TICKET = 0;
		private const int SILVER_TICKET = 1;

		private JObject ScratchTicketIndex(Call call)
		{
			Player player = PlayerOf(call, 0);
			JArray rewards = new JArray();
			for (int i = 0; i < _data.scratchTicketSoftCurrencyRewards.Length; i++)
			{
				rewards.Add(new JObject(new JProperty("soft_currency", _data.scratchTicketSoftCurrencyRewards[i]), new JProperty("hard_currency", _data.scratchTicketHardCurrencyRewards[i])));
			}
			return new JObject(
				new JProperty("rewards", rewards),
				new JProperty("silver_price", _data.scratchTicketSilverPrice),
				new JProperty("timer_duration", _data.scratchTicketTimerDuration),
				new JProperty("timers", new JArray(ScratchTicketTimers(player))));
		}

		private int[] ScratchTicketTimers(Player player)
		{
			for (int i = 0; i < player.scratchTicketTimers.Length; i++)
			{
				if (player.scratchTicketTimers[i] != -1 && player.scratchTicketTimers[i] + _data.scratchTicketTimerDuration <= now)
				{
					player.scratchTicketTimers[i] = -1;
				}
			}
			return player.scratchTicketTimers;
		}

		// A ticket wins one of the rewards: a silver one paid in soft currency, a golden one with the platform store's
		// transaction that paid it.
		private JObject ScratchTicketPurchase(Call call)
		{
			Player player = PlayerOf(call, 0);
			int ticket = OptionalArg(call, "transaction_id") == null ? SILVER_TICKET : GOLDEN_TICKET;
			int price = ticket == SILVER_TICKET ? _data.scratchTicketSilverPrice : 0;
			if (ScratchTicketTimers(player)[ticket] != -1 || player.softCurrency < price)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "no scratch ticket to buy");
			}
			List<int> winnable = new List<int>();
			for (int i = 0; i < _data.scratchTicketSoftCurrencyRewards.Length; i++)
			{
				if (_data.scratchTicketSoftCurrencyRewards[i] != 0 || _data.scratchTicketHardCurrencyRewards[i] != 0)
				{
					winnable.Add(i);
				}
			}
			int reward = winnable[new Random().Next(winnable.Count)];
			player.softCurrency -= price;
			player.scratchTicketTimers[ticket] = now;
			player.scratchTicketSoftCurrency = _data.scratchTicketSoftCurrencyRewards[reward];
			player.scratchTicketHardCurrency = _data.scratchTicketHardCurrencyRewards[reward];
			JObject answer = Currencies(player);
			answer.Add("reward", new JObject(new JProperty("soft_currency", player.scratchTicketSoftCurrency), new JProperty("hard_currency", player.scratchTicketHardCurrency)));
			answer.Add("timers", new JArray(player.scratchTicketTimers));
			return answer;
		}

		private JObject ScratchTicketScratched(Call call)
		{
			Player player = PlayerOf(call, 0);
			player.softCurrency += player.scratchTicketSoftCurrency;
			player.hardCurrency += player.scratchTicketHardCurrency;
			player.scratchTicketSoftCurrency = 0;
			player.scratchTicketHardCurrency = 0;
			return Currencies(player);
		}

		#endregion

		#region paddock

		private JObject PlayerPaddock(Call call)
		{
			int id;
			Player player = int.TryParse(call.parameters[0], out id) ? GetPlayer(id) : null;
			if (player == null)
			{
				throw new ServerError(HttpStatusCode.NotFound, "no such player");
			}
			JArray horses = new JArray();
			foreach (Horse horse in player.horses)
			{
				JObject json = HorseJson(horse);
				json["items"] = new JArray(horse.items.ToArray());
				horses.Add(json);
			}
			JArray metrics = new JArray();
			foreach (KeyValuePair<int, int> metric in player.metrics)
			{
				metrics.Add(new JObject(new JProperty("metric", metric.Key), new JProperty("count", metric.Value)));
			}
			return new JObject(
				new JProperty("player", new JObject(
					new JProperty("id", player.id),
					new JProperty("name", player.profile["name"]),
					new JProperty("map", player.profile["map"]),
					new JProperty("active_horse_id", player.activeHorseId))),
				new JProperty("horses", horses),
				new JProperty("metrics", metrics));
		}

		#endregion

		// A store item paid on the platform's store: the client tells which, with the platform's transaction.
		private JObject ShopItemPurchaseInApp(Call call)
		{
			Player player = PlayerOf(call, 0);
			uint itemId = ArgUInt(call, "item_id");
			ShopItem item;
			if (!_data.shopItems.TryGetValue(itemId, out item) || string.IsNullOrEmpty(item.identifier) || string.IsNullOrEmpty(Arg(call, "transaction_id")))
			{
				throw new ServerError(HttpStatusCode.BadRequest, "item " + itemId + " not sold on the platform's store");
			}
			player.AddItem(itemId, 1);
			return Currencies(player);
		}

		// A scratch ticket's wait (0 golden, 1 silver) skipped for hard currency, by the time left.
		private JObject ScratchTicketTimerSkip(Call call)
		{
			Player player = PlayerOf(call, 0);
			int ticket = (int)ParameterUInt(call, 1);
			if (ticket >= player.scratchTicketTimers.Length || ScratchTicketTimers(player)[ticket] == -1)
			{
				throw new ServerError(HttpStatusCode.BadRequest, "no wait to skip");
			}
			int left = player.scratchTicketTimers[ticket] + _data.scratchTicketTimerDuration - now;
			Pay(player, 0, SkipCost(left));
			player.scratchTicketTimers[ticket] = -1;
			JObject answer = Currencies(player);
			answer.Add("timers", new JArray(player.scratchTicketTimers));
			return answer;
		}
	}
}