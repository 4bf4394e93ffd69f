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
		public override void Execute()
		{
			CustomizationEvent customizationEvent = GetEvent<CustomizationEvent>();
			List<Item> items = customizationEvent.items;
			Dictionary<ItemSubCategoryType, uint> equipped;
			if ((items == null || items.Count == 0) && GetModel<VisitingPaddockModel>().equippedItems.TryGetValue(customizationEvent.owner.uniqueId, out equipped))
			{
				items = new List<Item>();
				foreach (uint itemId in equipped.Values)
				{
					items.Add(GetModel<InventoryModel>().GetItemById(itemId));
				}
			}
			GetModel<CustomizationModel>().Customize(GetModel<UserModel>().genderId, customizationEvent.owner, customizationEvent.force, items);
		}
	}
}
