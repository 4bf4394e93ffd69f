using Avocadow.Type;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	/// <summary>
	/// A color variant is let go by its owner's item (the next item of the subcategory has no variants): tells
	/// which item let which variant go.
	/// </summary>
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
