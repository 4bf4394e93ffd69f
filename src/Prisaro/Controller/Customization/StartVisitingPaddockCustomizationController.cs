using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Model.Customization;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller.Customization
{
	public class StartVisitingPaddockCustomizationController : AbstractController
	{
		private CustomizationModel _customizationModel;
		private InventoryModel _inventoryModel;
		private UserModel _userModel;
		private VisitingPaddockModel _visitingPaddockModel;

		public override void CreationComplete()
		{
			_customizationModel = GetModel<CustomizationModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_userModel = GetModel<UserModel>();
			_visitingPaddockModel = GetModel<VisitingPaddockModel>();
		}

		public override void Execute()
		{
			CustomizationEvent customizationEvent = GetEvent<CustomizationEvent>();
			List<Item> items = customizationEvent.items;
			Dictionary<ItemSubCategoryType, uint> equipped;
			if ((items == null || items.Count == 0) && _visitingPaddockModel.equippedItems.TryGetValue(customizationEvent.owner.uniqueId, out equipped))
			{
				items = new List<Item>();
				foreach (uint itemId in equipped.Values)
				{
					items.Add(_inventoryModel.GetItemById(itemId));
				}
			}
			_customizationModel.Customize(_userModel.genderId, customizationEvent.owner, customizationEvent.force, items);
		}
	}
}
