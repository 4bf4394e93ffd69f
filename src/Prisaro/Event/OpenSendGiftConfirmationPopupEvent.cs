/*
 * Asks to open the send-gift confirmation popup for an item id, noting whether the item comes from
 * the store and, optionally, which store slot it is in.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class OpenSendGiftConfirmationPopupEvent : MVCEvent
	{
		private uint _itemId;
		private bool _isFromStore;
		private int _slotIndex = -1;

		public static readonly int OPEN_POPUP = EventIdProvider.GetNextId("OpenSendGiftConfirmationPopupEvent.OPEN_POPUP");

		public uint itemId
		{
			get
			{
				return _itemId;
			}
		}

		public bool isFromStore
		{
			get
			{
				return _isFromStore;
			}
		}

		public int slotIndex
		{
			get
			{
				return _slotIndex;
			}
		}

		public OpenSendGiftConfirmationPopupEvent(int eventId, uint itemId, bool isFromStore) : base(eventId)
		{
			_itemId = itemId;
			_isFromStore = isFromStore;
		}

		/// <summary>
		/// Passing a slot index implies a store item, so isFromStore is forced to true. The other
		/// constructor leaves slotIndex at -1.
		/// </summary>
		public OpenSendGiftConfirmationPopupEvent(int eventId, uint itemId, int slotIndex) : base(eventId)
		{
			_itemId = itemId;
			_isFromStore = true;
			_slotIndex = slotIndex;
		}
	}
}
