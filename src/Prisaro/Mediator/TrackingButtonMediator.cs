using Ownion.Mediator;

namespace Prisaro.Mediator
{
	public class TrackingButtonMediator : AbstractMediator
	{
		public enum TRACKING_BUTTON_TYPE
		{
			CROSS_REWARD_CHECK_NOW,
			CROSS_REWARD_MY_CODE,
			CROSS_REWARD_HOWRSE
		}
	}
}
