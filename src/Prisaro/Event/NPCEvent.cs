/*
 * Declares the event ids for answering an NPC request and for the NPC active signal. The class
 * carries no payload.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	class NpcEvent
	{
		public static readonly int ANSWER_REQUEST = EventIdProvider.GetNextId (typeof(NpcEvent).Name + ".ANSWER_REQUEST");
		public static readonly int ACTIVE = EventIdProvider.GetNextId (typeof(NpcEvent).Name + ".ACTIVE");
	}
}
