using Ownion.Event;

namespace Prisaro.Event
{
	/// <summary>
	/// An animated sequence to play (MVCEvent of its AnimatedSequenceEnum) or to stop.
	/// </summary>
	public class AnimatedSequenceEvent
	{
		public static readonly int START_SEQUENCE = EventIdProvider.GetNextId("AnimatedSequenceEvent.START_SEQUENCE");
		public static readonly int STOP_SEQUENCE = EventIdProvider.GetNextId("AnimatedSequenceEvent.STOP_SEQUENCE");
	}
}
