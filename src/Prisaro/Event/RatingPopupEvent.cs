/*
 * Holds the two rating popup event ids only; the class has no payload and does not derive from
 * MVCEvent.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class RatingPopupEvent
	{
		public static readonly int CHECK_RATING_POPUP  = EventIdProvider.GetNextId("RatingPopupEvent.CHECK_RATING_POPUP");
		public static readonly int INIT_RATING_POPUP  = EventIdProvider.GetNextId("RatingPopupEvent.INIT_RATING_POPUP");

		public RatingPopupEvent()
		{

		}
	}
}
