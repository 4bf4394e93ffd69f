/*
 * Carries an optional unsigned gift id for gift-box actions such as getting, taking or discarding
 * a gift. The constructor that takes only an id leaves giftId at 0, so handlers that need a real
 * gift id must receive the two-argument form.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class GiftBoxEvent : MVCEvent
	{
		public uint giftId = 0;

		public static readonly int GET_GIFT = EventIdProvider.GetNextId("GiftBoxEvent.GET_GIFT");
		public static readonly int TAKE_GIFT = EventIdProvider.GetNextId("GiftBoxEvent.TAKE_GIFT");
		public static readonly int DISCARD_GIFT = EventIdProvider.GetNextId("GiftBoxEvent.DISCARD_GIFT");
		public static readonly int QUIT_OTHER_ITEMS = EventIdProvider.GetNextId("GiftBoxEvent.QUIT_OTHER_ITEMS");
		public static readonly int QUIT_TO_GET_CURRENCY = EventIdProvider.GetNextId("GiftBoxEvent.QUIT_TO_GET_CURRENCY");
		public static readonly int CHANGE_OPTIONS = EventIdProvider.GetNextId("GiftBoxEvent.CHANGE_OPTIONS");

		public GiftBoxEvent(int eventId) : base(eventId)
		{
		}

		public GiftBoxEvent(int eventId, uint giftId) : base(eventId)
		{
			this.giftId = giftId;
		}
	}
}
