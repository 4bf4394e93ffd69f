/*
 * Carries a gift sent from the inventory: the receiving PlayerData and the Item given, both
 * read-only after construction. SEND_GIFT and CANCEL are the two ids for this flow.
 */
namespace Prisaro.Event
{
	using Ownion.Event;
	using Prisaro.Type;

	public class SendGiftFromInventoryEvent : MVCEvent
	{
		public static readonly int SEND_GIFT = EventIdProvider.GetNextId ("SendGiftFromStore.SEND_GIFT");
		public static readonly int CANCEL = EventIdProvider.GetNextId ("SendGiftFromStore.CANCEL");

		private PlayerData _receiver;
		public PlayerData receiver {
			get { return _receiver; }
		}
		private Item _giftedItem;
		public Item giftedItem {
			get { return _giftedItem; }
		}

		public SendGiftFromInventoryEvent (int eventId, PlayerData receiver, Item giftedItem) : base (eventId)
		{
			_receiver = receiver;
			_giftedItem = giftedItem;
		}
	}
}
