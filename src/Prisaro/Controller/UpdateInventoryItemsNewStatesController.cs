using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class UpdateInventoryItemsNewStatesController : AbstractController
	{
		private InventoryModel _inventoryModel;

		public override void CreationComplete()
		{
			_inventoryModel = GetModel<InventoryModel>();
		}

		public override void Execute()
		{
			InventoryEvent inventoryEvent = GetEvent<InventoryEvent>();
			uint itemId;
			if (inventoryEvent.id == InventoryEvent.EQUIP_ITEM)
			{
				itemId = inventoryEvent.newItemId;
			}
			else if (inventoryEvent.selectedItemIdWrapper != null && inventoryEvent.selectedItemIdWrapper.isValid)
			{
				itemId = inventoryEvent.selectedItemIdWrapper.id;
			}
			else
			{
				return;
			}

			if (_inventoryModel.newItems.Contains(itemId))
			{
				_inventoryModel.newItems.Remove(itemId);
				_inventoryModel.SaveItemsNewStates();
			}
		}
	}
}
