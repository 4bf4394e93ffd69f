using Ownion.Event;

namespace Prisaro.Event
{
	public class AnimatedSequenceEvent
	{
		public static readonly int START_SEQUENCE = EventIdProvider.GetNextId("AnimatedSequenceEvent.START_SEQUENCE");
		public static readonly int STOP_SEQUENCE = EventIdProvider.GetNextId("AnimatedSequenceEvent.STOP_SEQUENCE");
	}
}
