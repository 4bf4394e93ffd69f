using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class InventoryController : AbstractController
	{
		private InventoryModel _inventoryModel;

		public override void CreationComplete()
		{
			_inventoryModel = GetModel<InventoryModel>();
		}

		public override void Execute()
		{
			InventoryEvent inventoryEvent = GetEvent<InventoryEvent>();
			List<uint> itemIds = _inventoryModel.GetEquippedItemIds(inventoryEvent.ownerId);

			if (inventoryEvent.id == InventoryEvent.UNEQUIP_ITEM)
			{
				itemIds.Remove(inventoryEvent.previousItemId);
			}
			else
			{
				Item newItem = _inventoryModel.GetItemById(inventoryEvent.newItemId);
				itemIds.Remove(inventoryEvent.previousItemId);
				itemIds.RemoveAll(itemId => _inventoryModel.GetItemById(itemId).subCategory == newItem.subCategory);
				itemIds.Add(newItem.uniqueId);
			}

			_inventoryModel.SetEquippedItems(inventoryEvent.ownerId, itemIds);
		}
	}
}
