/*
 * Event payload for grooming, with CLEANING, RESET and FULLY_CLEAN ids, the index of the collider
 * being cleaned and a cleaning time. The constructor sets both payload values.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	public class GroomingEvent : MVCEvent
	{
		public static readonly int CLEANING = EventIdProvider.GetNextId (typeof(GroomingEvent).Name + ".CLEANING");
		public static readonly int RESET = EventIdProvider.GetNextId (typeof(GroomingEvent).Name + ".RESET");
		public static readonly int FULLY_CLEAN = EventIdProvider.GetNextId (typeof(GroomingEvent).Name + ".RESET");

		/// <summary>
		/// -1 is the field initializer, but the constructor always replaces it with the caller's
		/// index.
		/// </summary>
		public int colliderIdx = -1;
		public float cleaningTime;
		
		public GroomingEvent (int eventId, int colliderIdx, float cleaningTime) : base (eventId)
		{
			this.colliderIdx = colliderIdx;
			this.cleaningTime = cleaningTime;
		}
	}
}
