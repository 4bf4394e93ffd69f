/*
 * Event that carries a forced loading duration, 1 by default. Its two ids are registered under
 * "LoadingEvent." names.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class ForceLoadingEvent : MVCEvent
	{
		public static readonly int FORCE_LOADING = EventIdProvider.GetNextId("LoadingEvent.FORCE_LOADING");
		
		public static readonly int FORCE_LOADING_ENDING = EventIdProvider.GetNextId("LoadingEvent.FORCE_LOADING_ENDING");

		public float loadingDuration = 1f;

		public ForceLoadingEvent(int eventId) : base(eventId)
		{
		}

		public ForceLoadingEvent(int eventId, float loadingDuration) : base(eventId)
		{
			this.loadingDuration = loadingDuration;
		}
	}
}
