using System.Collections.Generic;
using EconomicTool.Type;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using QuestTool.Scenaries;
using UnityEngine;

namespace Prisaro.Controller
{
	public class InitializeHiddenCollectibleController : AbstractController
	{
		private static readonly string HIDDEN_COLLECTIBLES_JSON = "JSON/Quests/HiddenCollectibles";

		private HiddenCollectibleModel _hiddenCollectibleModel;

		public override void CreationComplete()
		{
			_hiddenCollectibleModel = GetModel<HiddenCollectibleModel>();
		}

		public override void Execute()
		{
			InitHiddenCollectibleEvent initEvent = GetEvent<InitHiddenCollectibleEvent>();
			Dictionary<int, int> collectTimes = new Dictionary<int, int>();
			foreach (JSON timer in initEvent.hiddenCollectibleTimers)
			{
				collectTimes[timer.ToInt("hidden_collectible_id")] = timer.ToInt("collected_at");
			}

			JSON json = new JSON() { serialized = Resources.Load<TextAsset>(HIDDEN_COLLECTIBLES_JSON).text };
			foreach (JSON map in json.ToArray<JSON>("maps"))
			{
				List<HiddenCollectible> hiddenCollectibles = new List<HiddenCollectible>();
				foreach (JSON serialized in map.ToArray<JSON>("collectibles"))
				{
					float[] positions = serialized.ToArray<float>("position");
					int[] uid = serialized.ToArray<int>("uid");
					HiddenCollectible hiddenCollectible = new HiddenCollectible();
					for (int i = 0; i < uid.Length; i++)
					{
						hiddenCollectible.positions.Add(new Vector3(positions[i * 3], positions[i * 3 + 1], positions[i * 3 + 2]));
						hiddenCollectible.uid.Add(uid[i]);
						int collectedAt;
						collectTimes.TryGetValue(uid[i], out collectedAt);
						hiddenCollectible.lastCollect.Add(collectedAt);
						if (collectedAt >= initEvent.hiddenCollectibleResetTimestamp)
						{
							hiddenCollectible.numCollected++;
						}
					}
					hiddenCollectibles.Add(hiddenCollectible);
				}
				JSON serializedReward = map.ToJSON("reward");
				LootReward reward = new LootReward();
				reward.softCurrency = serializedReward.ToInt("soft_currency");
				reward.hardCurrency = serializedReward.ToInt("hard_currency");
				_hiddenCollectibleModel.SetHiddenCollectibles(map.ToInt("map"), hiddenCollectibles, reward);
			}
			_hiddenCollectibleModel.hiddenCollectibleResetTimeStamp = initEvent.hiddenCollectibleResetTimestamp;
		}
	}
}
