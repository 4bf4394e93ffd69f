/*
 * Loading-screen event with three ids. It may carry an untyped source object, which the
 * one-argument constructor leaves null.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class LoadingScreenEvent : MVCEvent
	{
		public static readonly int ALL_LOADED = EventIdProvider.GetNextId("LoadingScreenEvent.ALL_LOADED");
		
		public static readonly int LOADING = EventIdProvider.GetNextId("LoadingScreenEvent.LOADING");
		
		public static readonly int LOADED = EventIdProvider.GetNextId("LoadingScreenEvent.LOADED");
		
		public object source;

		public LoadingScreenEvent(int eventId) : base(eventId)
		{
		}

		public LoadingScreenEvent(int eventId, object source) : base(eventId)
		{
			this.source = source;
		}
	}
}
