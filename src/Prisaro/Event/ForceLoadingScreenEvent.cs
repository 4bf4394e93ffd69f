/*
 * Event that carries a loading duration, with its own two ids under the ForceLoadingScreenEvent
 * prefix. The one-argument constructor leaves loadingDuration at 1.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class ForceLoadingScreenEvent : MVCEvent
	{
		public static readonly int FORCE_LOADING = EventIdProvider.GetNextId("ForceLoadingScreenEvent.FORCE_LOADING");
		
		public static readonly int FORCE_LOADING_ENDING = EventIdProvider.GetNextId("ForceLoadingScreenEvent.FORCE_LOADING_ENDING");

		public float loadingDuration = 1f;

		public ForceLoadingScreenEvent(int eventId) : base(eventId)
		{
		}

		public ForceLoadingScreenEvent(int eventId, float loadingDuration) : base(eventId)
		{
			this.loadingDuration = loadingDuration;
		}
	}
}
