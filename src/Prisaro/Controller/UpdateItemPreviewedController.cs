/*
 * Marks an inventory item as previewed in PreviewModel for the event's application state, under
 * the item's own category. When the item has color variants, its first variant is also marked,
 * under the matching variant sub-category.
 */
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Helper;
using Prisaro.Model;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class UpdateItemPreviewedController : AbstractController
	{
		private InventoryModel _inventoryModel;
		private PreviewModel _previewModel;

		public UpdateItemPreviewedController() : base()
		{
		}

		public override void CreationComplete()
		{
			_inventoryModel = GetModel<InventoryModel>();
			_previewModel = GetModel<PreviewModel>();
		}

		public override void Reset()
		{
		}

		public override void Execute()
		{
			InventoryEvent ie = GetEvent<InventoryEvent>();

			// An invalid selection makes the event do nothing.
			if (ie.selectedItemIdWrapper.isValid)
			{
				bool forceSelection = (ie as InventoryEvent).forceSelection;
				// The id must resolve to an item, because the result is dereferenced straight
				// away.
				var item = _inventoryModel.GetItemById(ie.selectedItemIdWrapper.id);

				_previewModel.SetItemPreviewedId(ie.applicationState, item.mainCategory, item.subCategory, ie.selectedItemIdWrapper, forceSelection);

				// Only the first color variant is previewed; an item with variants [A, B] previews
				// A. Both calls share the same forceSelection flag.
				if (item.colorVariants != null && item.colorVariants.Count > 0)
				{
					_previewModel.SetItemPreviewedId(ie.applicationState, item.mainCategory, ItemSubCategoryTypeHelper.GetVariantCategoryType(item.subCategory), new IdentifierWrapper(item.colorVariants[0].itemId), forceSelection);
				}
			}
		}
	}
}
