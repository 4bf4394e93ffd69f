using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Model.Customization;
using Prisaro.Type;
using Prisaro.Type.Customization;

namespace Prisaro.Controller.Customization
{
	public class CustomizeItemController : AbstractController
	{
		private CustomizationModel _customizationModel;
		private InventoryModel _inventoryModel;
		private UserModel _userModel;

		public override void CreationComplete()
		{
			_customizationModel = GetModel<CustomizationModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			CustomizationEvent customizationEvent = GetEvent<CustomizationEvent>();
			Item newItem = _inventoryModel.GetItemById(customizationEvent.itemId);
			Item previousItem = null;

			Dictionary<uint, LoadingItemAsset> itemAssets = _customizationModel.GetItemAssets(customizationEvent.owner);
			if (itemAssets != null)
			{
				foreach (KeyValuePair<uint, LoadingItemAsset> pair in itemAssets)
				{
					if (pair.Value.subCategory == newItem.subCategory)
					{
						previousItem = _inventoryModel.GetItemById(pair.Key);
						break;
					}
				}
			}

			_customizationModel.CustomizeItem(_userModel.genderId, customizationEvent.owner, previousItem, newItem);
		}
	}
}
