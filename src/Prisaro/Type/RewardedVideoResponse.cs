using Prisaro.Type.Enum;

namespace Prisaro.Type
{
	public class RewardedVideoResponse
	{
		private CurrencyEnum _rewardType;
		private int _rewardQuantity;

		public RewardedVideoResponse(CurrencyEnum rewardType, int rewardQuantity)
		{
			_rewardType = rewardType;
			_rewardQuantity = rewardQuantity;
		}

		public CurrencyEnum rewardType
		{
			get { return _rewardType; }
		}

		public int rewardQuantity
		{
			get { return _rewardQuantity; }
		}
	}
}
