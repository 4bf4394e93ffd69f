using Ownion.Event;

namespace Prisaro.Event
{
	public class VideoRewardedEvent : MVCEvent
	{
		public static readonly int INITIALIZE = EventIdProvider.GetNextId("VideoRewardedEvent.INITIALIZE");
		public static readonly int DEMAND_VIDEO_REWARD = EventIdProvider.GetNextId("VideoRewardedEvent.DEMAND_VIDEO_REWARD");
		public static readonly int DAILY_VIDEO_SHOWN = EventIdProvider.GetNextId("VideoRewardedEvent.DAILY_VIDEO_SHOWN");
		public static readonly int SHOP_VIDEO_SHOWN = EventIdProvider.GetNextId("VideoRewardedEvent.SHOP_VIDEO_SHOWN");

		public VideoRewardedEvent(int eventId) : base(eventId)
		{
		}
	}
}
