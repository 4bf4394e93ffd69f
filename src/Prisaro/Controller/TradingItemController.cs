using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class TradingItemController : AbstractController
	{
		private InventoryModel _inventoryModel;

		public override void CreationComplete()
		{
			_inventoryModel = GetModel<InventoryModel>();
		}

		public override void Execute()
		{
			_inventoryModel.isItemTradingLocked = evt.id == InventoryEvent.DISABLE_ITEM_TRADING;
		}
	}
}
