/*
 * Wraps another MVCEvent with a StartEventOrderEnum value, stored as its int, under the enqueue
 * and dequeue start-event ids. The only constructor sets both public fields.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class StartingApplicationEvent : MVCEvent
	{
		public MVCEvent registeredEvent;
		public int eventIdx = -1;

		public static readonly int ENQUEUE_START_EVENT = EventIdProvider.GetNextId("StartingApplicationEvent.ENQUEUE_START_EVENT");
		public static readonly int DEQUEUE_START_EVENT = EventIdProvider.GetNextId("StartingApplicationEvent.DEQUEUE_START_EVENT");

		public StartingApplicationEvent(int eventId, MVCEvent registeredEvent, Prisaro.Type.Enum.StartEventOrderEnum eventIdx) : base(eventId)
		{
			this.registeredEvent = registeredEvent;
			this.eventIdx = (int)eventIdx;
		}
	}
}
