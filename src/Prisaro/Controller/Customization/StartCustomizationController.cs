using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Model.Customization;
using Prisaro.Type;

namespace Prisaro.Controller.Customization
{
	public class StartCustomizationController : AbstractController
	{
		protected CustomizationModel _customizationModel;
		protected InventoryModel _inventoryModel;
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
			List<Item> items = customizationEvent.items;
			if (items == null || items.Count == 0)
			{
				items = DefaultItems(customizationEvent);
			}
			_customizationModel.Customize(_userModel.genderId, customizationEvent.owner, customizationEvent.force, items);
		}

		protected virtual List<Item> DefaultItems(CustomizationEvent customizationEvent)
		{
			return _inventoryModel.GetEquippedItems(customizationEvent.owner.uniqueId);
		}
	}
}
