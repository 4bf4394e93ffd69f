using Ownion.Mediator;

namespace Prisaro.Mediator
{
	/// <summary>
	/// A button whose click the tracking counts; TRACKING_BUTTON_TYPE says which one.
	/// </summary>
	public class TrackingButtonMediator : AbstractMediator
	{
		/// <summary>The buttons that the tracking tells apart.</summary>
		public enum TRACKING_BUTTON_TYPE
		{
			CROSS_REWARD_CHECK_NOW,
			CROSS_REWARD_MY_CODE,
			CROSS_REWARD_HOWRSE
		}
	}
}
