using System.Collections.Generic;
using EconomicTool.Type;
using Ownion.Model;
using QuestTool.Scenaries;
using Signal;

namespace Prisaro.Model
{
	public class HiddenCollectibleModel : AbstractStateModel
	{
		private Dictionary<int, List<HiddenCollectible>> _hiddenCollectibles = new Dictionary<int, List<HiddenCollectible>>();
		private Dictionary<int, LootReward> _collectAllRewards = new Dictionary<int, LootReward>();
		private Dictionary<int, int> _collectTimes = new Dictionary<int, int>();
		private Signal<HiddenCollectible> _collected = new Signal<HiddenCollectible>();
		private int _hiddenCollectibleResetTimeStamp;

		public int hiddenCollectibleResetTimeStamp
		{
			get { return _hiddenCollectibleResetTimeStamp; }
			set { _hiddenCollectibleResetTimeStamp = value; }
		}

		public Dictionary<int, int> collectTimes
		{
			get { return _collectTimes; }
		}

		public Signal<HiddenCollectible> collected
		{
			get { return _collected; }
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

		public int NextToGrab(HiddenCollectible hiddenCollectible)
		{
			return hiddenCollectible.lastCollect.FindIndex(collectedAt => collectedAt < _hiddenCollectibleResetTimeStamp);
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

		public override void Reset()
		{
			_hiddenCollectibles.Clear();
			_collectAllRewards.Clear();
			_collectTimes.Clear();
		}

		public override void Destroy()
		{
			base.Destroy();
			_collected.Dispose();
		}
	}
}
