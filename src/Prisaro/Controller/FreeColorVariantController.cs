using Avocadow.Type;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class FreeColorVariantController : AbstractController
	{
		private InventoryModel _inventoryModel;

		public override void CreationComplete()
		{
			_inventoryModel = GetModel<InventoryModel>();
		}

		public override void Execute()
		{
			InventoryEvent inventoryEvent = GetEvent<InventoryEvent>();
			uint variantId = inventoryEvent.previousItemId;
			Item variant = _inventoryModel.GetItemById(variantId);

			foreach (Item item in _inventoryModel.GetEquippedItems(inventoryEvent.ownerId))
			{
				if (ItemSubCategoryTypeHelper.GetVariantCategoryType(item.subCategory) == variant.subCategory)
				{
					_inventoryModel.colorVariantFreed.Execute(new Tuple<uint, uint>(item.uniqueId, variantId));
					return;
				}
			}
		}
	}
}
