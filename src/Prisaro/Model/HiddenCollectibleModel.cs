using System.Collections.Generic;
using EconomicTool.Type;
using Ownion.Model;
using QuestTool.Scenaries;

namespace Prisaro.Model
{
	public class HiddenCollectibleModel : IModel
	{
		private Dictionary<int, List<HiddenCollectible>> _hiddenCollectibles = new Dictionary<int, List<HiddenCollectible>>();
		private Dictionary<int, LootReward> _collectAllRewards = new Dictionary<int, LootReward>();
		private int _hiddenCollectibleResetTimeStamp;

		public int hiddenCollectibleResetTimeStamp
		{
			get { return _hiddenCollectibleResetTimeStamp; }
			set { _hiddenCollectibleResetTimeStamp = value; }
		}

		public void SetHiddenCollectibles(int mapId, List<HiddenCollectible> hiddenCollectibles, LootReward collectAllReward)
		{
			_hiddenCollectibles[mapId] = hiddenCollectibles;
			_collectAllRewards[mapId] = collectAllReward;
		}

		public List<HiddenCollectible> GetAllHiddenCollectible(int mapId)
		{
			List<HiddenCollectible> hiddenCollectibles;
			if (_hiddenCollectibles.TryGetValue(mapId, out hiddenCollectibles))
			{
				return hiddenCollectibles;
			}
			return new List<HiddenCollectible>();
		}

		public LootReward GetRewardForCollectAllHiddenCollectible(int mapId)
		{
			LootReward reward;
			if (_collectAllRewards.TryGetValue(mapId, out reward))
			{
				return reward;
			}
			return new LootReward();
		}

		public void Reset()
		{
			_hiddenCollectibles.Clear();
			_collectAllRewards.Clear();
		}

		public void Destroy()
		{
		}
	}
}
