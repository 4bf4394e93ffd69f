using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class UpdateColorVariantController : AbstractController
	{
		private InventoryUIModel _inventoryUIModel;

		public override void CreationComplete()
		{
			_inventoryUIModel = GetModel<InventoryUIModel>();
		}

		public override void Execute()
		{
			_inventoryUIModel.colorVariantUpdated.Execute(GetEvent<InventoryUIEvent>().itemIdWrapper);
		}
	}
}
