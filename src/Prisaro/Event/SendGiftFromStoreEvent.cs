/*
 * Carries a gift sent from the store: a receiver, an item and, with the four-argument constructor,
 * a slot id. SEND_GIFT_CYCLIC adds a third id alongside send and cancel.
 */
namespace Prisaro.Event
{
	using Ownion.Event;
	using Prisaro.Type;

	public class SendGiftFromStoreEvent : MVCEvent
	{
		public static readonly int SEND_GIFT = EventIdProvider.GetNextId ("SendGiftFromStore.SEND_GIFT");
		public static readonly int CANCEL = EventIdProvider.GetNextId ("SendGiftFromStore.CANCEL");
		public static readonly int SEND_GIFT_CYCLIC = EventIdProvider.GetNextId ("SendGiftFromStore.SEND_GIFT_CYCLIC");

		private PlayerData _receiver;
		public PlayerData receiver {
			get { return _receiver; }
		}
		private Item _giftedItem;
		public Item giftedItem {
			get { return _giftedItem; }
		}

		public int _slotId;
		public int slotId {
			get { return _slotId; }
		}

		/// <summary>
		/// Leaves slotId at 0.
		/// </summary>
		public SendGiftFromStoreEvent (int eventId, PlayerData receiver, Item giftedItem) : base (eventId)
		{
			_receiver = receiver;
			_giftedItem = giftedItem;
		}

		/// <summary>
		/// Same as the shorter form plus a slot id. For example, passing 3 makes slotId read 3.
		/// </summary>
		public SendGiftFromStoreEvent (int eventId, PlayerData receiver, Item giftedItem, int slotId) : base (eventId)
		{
			_receiver = receiver;
			_giftedItem = giftedItem;
			_slotId = slotId;
		}
	}
}
