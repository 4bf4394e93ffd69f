using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;

namespace Prisaro.Model
{
	public class CrossRewardModel : IModel
	{
		private Dictionary<int, CrossReward> _questIdCrossRewards = new Dictionary<int, CrossReward>();

		public Dictionary<int, CrossReward> questIdCrossRewards
		{
			get { return _questIdCrossRewards; }
		}

		public void AddCrossReward(CrossReward crossReward)
		{
			_questIdCrossRewards[crossReward.questId] = crossReward;
		}

		public void Reset()
		{
			_questIdCrossRewards.Clear();
		}

		public void Destroy()
		{
		}
	}
}
