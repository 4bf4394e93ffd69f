using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Helper;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class SelectInventoryItemController : AbstractController
	{
		private InventoryModel _inventoryModel;

		public override void CreationComplete()
		{
			_inventoryModel = GetModel<InventoryModel>();
		}

		public override void Execute()
		{
			IdentifierWrapper selectedItemIdWrapper = null;
			bool force = false;

			InventoryEvent inventoryEvent = evt as InventoryEvent;
			if (inventoryEvent != null)
			{
				selectedItemIdWrapper = inventoryEvent.selectedItemIdWrapper;
				force = inventoryEvent.forceSelection;
			}
			else
			{
				InventoryUIEvent inventoryUIEvent = evt as InventoryUIEvent;
				if (inventoryUIEvent != null)
				{
					selectedItemIdWrapper = inventoryUIEvent.itemIdWrapper;
				}
			}

			if (force || !_inventoryModel.isItemSelectonLocked)
			{
				_inventoryModel.selectedItemIdWrapper = selectedItemIdWrapper;
			}
		}
	}
}
