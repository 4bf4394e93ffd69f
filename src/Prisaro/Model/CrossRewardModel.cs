using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	public class CrossRewardModel : IModel
	{
		private Dictionary<int, CrossReward> _questIdCrossRewards = new Dictionary<int, CrossReward>();
		private Signal<CrossReward> _crossRewardAdded = new Signal<CrossReward>();

		public Dictionary<int, CrossReward> questIdCrossRewards
		{
			get { return _questIdCrossRewards; }
		}

		public Signal<CrossReward> crossRewardAdded
		{
			get { return _crossRewardAdded; }
		}

		public void AddCrossReward(CrossReward crossReward)
		{
			_questIdCrossRewards[crossReward.questId] = crossReward;
			_crossRewardAdded.Execute(crossReward);
		}

		public void Reset()
		{
			_questIdCrossRewards.Clear();
		}

		public void Destroy()
		{
			_crossRewardAdded.Dispose();
		}
	}
}
