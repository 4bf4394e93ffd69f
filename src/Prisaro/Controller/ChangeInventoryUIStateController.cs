using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ChangeInventoryUIStateController : AbstractController
	{
		private InventoryUIModel _inventoryUIModel;

		public override void CreationComplete()
		{
			_inventoryUIModel = GetModel<InventoryUIModel>();
		}

		public override void Execute()
		{
			InventoryUIEvent inventoryUIEvent = GetEvent<InventoryUIEvent>();
			int id = inventoryUIEvent.id;

			if (id == InventoryUIEvent.CHANGE_GIFTBOX_MAIN_STATE)
			{
				_inventoryUIModel.giftBoxMainState = inventoryUIEvent.mainState;
			}
			else if (id == InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE)
			{
				_inventoryUIModel.inventoryMainState = inventoryUIEvent.mainState;
			}
			else if (id == InventoryUIEvent.CHANGE_STORE_MAIN_STATE)
			{
				_inventoryUIModel.storeMainState = inventoryUIEvent.mainState;
			}
			else if (id == InventoryUIEvent.CHANGE_GIFTBOX_SUB_STATE)
			{
				_inventoryUIModel.giftBoxSubState = inventoryUIEvent.subState;
			}
			else if (id == InventoryUIEvent.CHANGE_INVENTORY_SUB_STATE)
			{
				_inventoryUIModel.inventorySubState = inventoryUIEvent.subState;
			}
			else if (id == InventoryUIEvent.CHANGE_STORE_SUB_STATE)
			{
				_inventoryUIModel.storeSubState = inventoryUIEvent.subState;
			}
		}
	}
}
