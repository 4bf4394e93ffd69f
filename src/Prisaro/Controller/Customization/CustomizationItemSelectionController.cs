using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller.Customization
{
	public class CustomizationItemSelectionController : AbstractController
	{
		private InventoryModel _inventoryModel;

		public override void CreationComplete()
		{
			_inventoryModel = GetModel<InventoryModel>();
		}

		public override void Execute()
		{
			_inventoryModel.isItemSelectonLocked = evt.id == InventoryEvent.DISABLE_ITEM_SELECTION;
		}
	}
}
