using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Asks the color variant panel to show again the variants of the event's item.
	/// </summary>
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
