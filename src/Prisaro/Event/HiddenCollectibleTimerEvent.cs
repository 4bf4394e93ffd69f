/*
 * Delivers the data for initializing hidden collectibles: an array of parsed JSON timer entries
 * and a reset timestamp. Its INIT key is a literal string rather than one built from typeof.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	using Json.Parser;

	public class InitHiddenCollectibleEvent : MVCEvent
	{
		public static readonly int INIT = EventIdProvider.GetNextId ("InitHiddenCollectibleEvent.INIT");

		public JSON[] hiddenCollectibleTimers;
		public int hiddenCollectibleResetTimestamp;

		public InitHiddenCollectibleEvent (int eventId, JSON[] hiddenCollectibleTimers, int timestamp) : base (eventId)
		{
			// The array reference is stored as given, so sender and handlers see the same
			// elements.
			this.hiddenCollectibleTimers = hiddenCollectibleTimers;
			this.hiddenCollectibleResetTimestamp = timestamp;
		}
	}
}
