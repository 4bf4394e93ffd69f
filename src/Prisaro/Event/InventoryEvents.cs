/*
 * Carries inventory operations: adding and removing items, toggling item selection and trading,
 * equipping, unequipping, freeing and selecting items or variants, and updating the horse, player
 * and rider inventory databases. A single class serves all these ids, and the chosen constructor
 * decides which public fields hold data. Item changes use the owner and item ids, while selection
 * uses an application state, a selected-item wrapper and a force flag. Unset uint ids stay 0 and
 * applicationState stays PRELOADING.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	using Prisaro.Model;
	using Prisaro.Helper;

	public class InventoryEvent : MVCEvent
	{
		public static readonly int ADD_ITEM = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".ADD_ITEM");
		public static readonly int REMOVE_ITEM = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".REMOVE_ITEM");

		public static readonly int DISABLE_ITEM_SELECTION = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".DISABLE_ITEM_SELECTION");
		public static readonly int ENABLE_ITEM_SELECTION = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".ENABLE_ITEM_SELECTION");

		public static readonly int DISABLE_ITEM_TRADING = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".DISABLE_ITEM_TRADING");
		public static readonly int ENABLE_ITEM_TRADING = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".ENABLE_ITEM_TRADING");

		public static readonly int EQUIP_ITEM = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".EQUIP_ITEM");
		public static readonly int EQUIP_VARIANT = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".EQUIP_VARIANT");
		public static readonly int UNEQUIP_ITEM = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".UNEQUIP_ITEM");
		public static readonly int FREE_VARIANT = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".FREE_VARIANT");

		public static readonly int SELECT_ITEM = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".SELECT_ITEM");
		public static readonly int SELECT_VARIANT = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".SELECT_VARIANT");

		public static readonly int UPDATE_HORSE_INVENTORY_DATABASE = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".UPDATE_HORSE_INVENTORY_DATABASE");
		public static readonly int UPDATE_PLAYER_INVENTORY_DATABASE = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".UPDATE_PLAYER_INVENTORY_DATABASE");
		public static readonly int UPDATE_RIDER_INVENTORY_DATABASE = EventIdProvider.GetNextId (typeof(InventoryEvent).Name + ".UPDATE_RIDER_INVENTORY_DATABASE");
		
		/// <summary>
		/// Owner of the inventory being changed. It stays 0 when the event is built with the
		/// id-only or selection constructors.
		/// </summary>
		public uint ownerId;
		public uint previousItemId;
		/// <summary>
		/// With the three-id constructor, (id, 5, 12, 30) stores ownerId 5, previousItemId 12 and
		/// newItemId 30. The two-id form leaves newItemId at 0.
		/// </summary>
		public uint newItemId;
		public IdentifierWrapper selectedItemIdWrapper;
		public bool forceSelection;
		/// <summary>
		/// Stays PRELOADING unless the selection constructor supplies another state.
		/// </summary>
		public ApplicationState applicationState = ApplicationState.PRELOADING;

		/// <summary>
		/// Leaves every payload field at its default, for ids that need no data.
		/// </summary>
		public InventoryEvent (int eventId) : base (eventId)
		{

		}

		/// <summary>
		/// forceSelection defaults to false. ownerId and both item ids stay 0 with this form.
		/// </summary>
		public InventoryEvent (int eventId, ApplicationState applicationState, IdentifierWrapper selectedItemIdWrapper, bool forceSelection = false) : base (eventId)
		{
			this.applicationState = applicationState;
			this.selectedItemIdWrapper = selectedItemIdWrapper;
			this.forceSelection = forceSelection;
		}

		public InventoryEvent (int eventId, uint ownerId) : base (eventId)
		{
			this.ownerId = ownerId;
		}
		
		public InventoryEvent (int eventId, uint ownerId, uint previousItemId) : base (eventId)
		{
			this.ownerId = ownerId;
			this.previousItemId = previousItemId;
		}
		
		public InventoryEvent (int eventId, uint ownerId, uint previousItemId, uint newItemId) : base (eventId)
		{
			this.ownerId = ownerId;
			this.previousItemId = previousItemId;
			this.newItemId = newItemId;
		}
	}
}
