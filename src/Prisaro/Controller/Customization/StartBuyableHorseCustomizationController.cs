using System.Collections.Generic;
using Prisaro.Event;
using Prisaro.Type;

namespace Prisaro.Controller.Customization
{
	public class StartBuyableHorseCustomizationController : StartCustomizationController
	{
		protected override List<Item> DefaultItems(CustomizationEvent customizationEvent)
		{
			List<Item> items = new List<Item>();
			Item horseItem = _inventoryModel.GetItemById(customizationEvent.itemId);
			List<uint> itemIds = _customizationModel.GetCustomizationSetItemIds(horseItem.setId);
			for (int i = 0; i < itemIds.Count; i++)
			{
				items.Add(_inventoryModel.GetItemById(itemIds[i]));
			}
			return items;
		}
	}
}
