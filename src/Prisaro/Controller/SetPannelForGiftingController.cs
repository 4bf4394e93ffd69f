using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class SetPannelForGiftingController : AbstractController
	{
		private GiftBoxModel _giftBoxModel;
		private InventoryUIModel _inventoryUIModel;

		public override void CreationComplete()
		{
			_giftBoxModel = GetModel<GiftBoxModel>();
			_inventoryUIModel = GetModel<InventoryUIModel>();
		}

		public override void Execute()
		{
			if (_giftBoxModel.itemToOffer == null || _giftBoxModel.itemToOffer.mainCategory == Prisaro.Type.Enum.ItemMainCategoryType.NONE)
			{
				return;
			}
			foreach (KeyValuePair<InventoryUIMainState, Prisaro.Type.Enum.ItemMainCategoryType> tab in InventoryUIModel.MAIN_CATEGORIES)
			{
				if (tab.Value == _giftBoxModel.itemToOffer.mainCategory)
				{
					_inventoryUIModel.inventoryMainState = tab.Key;
					_inventoryUIModel.storeMainState = tab.Key;
					return;
				}
			}
		}
	}
}
