using Ownion.Event;
using Prisaro.Helper;
using Prisaro.Type;

namespace Prisaro.Event
{
	public class InventoryUIEvent : MVCEvent
	{
		public static readonly int CHANGE_GIFTBOX_MAIN_STATE = EventIdProvider.GetNextId("InventoryUIEvent.CHANGE_GIFTBOX_MAIN_STATE");
		public static readonly int CHANGE_INVENTORY_MAIN_STATE = EventIdProvider.GetNextId("InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE");
		public static readonly int CHANGE_STORE_MAIN_STATE = EventIdProvider.GetNextId("InventoryUIEvent.CHANGE_STORE_MAIN_STATE");
		public static readonly int CHANGE_GIFTBOX_SUB_STATE = EventIdProvider.GetNextId("InventoryUIEvent.CHANGE_GIFTBOX_SUB_STATE");
		public static readonly int CHANGE_INVENTORY_SUB_STATE = EventIdProvider.GetNextId("InventoryUIEvent.CHANGE_INVENTORY_SUB_STATE");
		public static readonly int CHANGE_STORE_SUB_STATE = EventIdProvider.GetNextId("InventoryUIEvent.CHANGE_STORE_SUB_STATE");
		public static readonly int SELECT_ITEM = EventIdProvider.GetNextId("InventoryUIEvent.SELECT_ITEM");
		public static readonly int UPDATE_COLORVARIANTS = EventIdProvider.GetNextId("InventoryUIEvent.UPDATE_COLORVARIANTS");

		public InventoryUIMainState mainState;
		public InventoryUISubState subState;
		public IdentifierWrapper itemIdWrapper;

		public InventoryUIEvent(int eventId, InventoryUIMainState mainState) : base(eventId)
		{
			this.mainState = mainState;
		}

		public InventoryUIEvent(int eventId, InventoryUISubState subState) : base(eventId)
		{
			this.subState = subState;
		}
	}
}
