/*
 * Holds only the static INITIALIZE id for trophies and carries no data.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	internal class TrophyEvent
	{
		public static readonly int INITIALIZE = EventIdProvider.GetNextId("TrophyEvent.INITIALIZE");
	}
}
