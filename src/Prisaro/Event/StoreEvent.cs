using Ownion.Event;

using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Event
{
	public class StoreEvent: MVCEvent
	{
		//use to buy an item from a slot
		public static readonly int BUY_ITEM					    = EventIdProvider.GetNextId("StoreEvent.BUY_ITEM");
		//Used to build items binds in the UI at the beginning of the app
		public static readonly int INITIALIZE_ITEMS			    = EventIdProvider.GetNextId("StoreEvent.INITIALIZE_ITEMS");
		//Use to unlock a cyclic item
		public static readonly int UNLOCK_CYCLIC_ITEM		    = EventIdProvider.GetNextId("StoreEvent.UNLOCK_CYCLIC_ITEM");
		//Use to buy an unlocked cyclic item
		public static readonly int BUY_CYCLIC_ITEM			    = EventIdProvider.GetNextId("StoreEvent.BUY_CYCLIC_ITEM");
		//Use to refresh cyclic items
		public static readonly int REFRESH_CYCLIC_ITEMS		    = EventIdProvider.GetNextId("StoreEvent.REFRESH_CYCLIC_ITEMS");

		public static readonly int GET_CYCLIC_ITEMS       = EventIdProvider.GetNextId("StoreEvent.GET_CYCLIC_ITEMS");

    /// <summary>
    /// Stays 0 unless the slot constructor is used, and slotId likewise.
    /// </summary>
    public uint itemId;

		public int slotId;

		//Used to set the current mainState
		public InventoryUIMainState mainState = InventoryUIModel.DEFAULT_STORE_MAIN_STATE;

		/// <summary>
		/// mainState keeps InventoryUIModel.DEFAULT_STORE_MAIN_STATE, and slotId and itemId stay 0.
		/// </summary>
		public StoreEvent(int eventId)
			: base(eventId)
		{

		}

		public StoreEvent(int eventId, InventoryUIMainState mainState) : base(eventId)
		{
			this.mainState = mainState;
		}

		/// <summary>
		/// mainState is not set here, so it stays at the store default.
		/// </summary>
		public StoreEvent(int eventId, int slotId, uint itemId)
			: base(eventId)
		{
			this.slotId = slotId;
			this.itemId = itemId;
		}
	}
}
