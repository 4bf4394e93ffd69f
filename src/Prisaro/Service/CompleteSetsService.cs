/*
 * Keeps the inventory's set progress up to date as items are added and removed. When the first
 * copy of a horse or rider item that belongs to a set is obtained, this counts how many of the
 * set's items are owned. It marks the set complete when all are owned, or signals a started set
 * when this item is the only one owned. A removal signals setDeleted once no item of the set is
 * left. Starting items are ignored.
 */
using Ownion.Service;
using Avocadow.Core;
using Avocadow.Bind;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Avocadow.Type;
using Prisaro.Model.Customization;
using Prisaro.Type.Customization;
using Prisaro.Type.Enum;

namespace Prisaro.Service
{
	public class CompleteSetsService : AbstractService
	{
		private InventoryModel _inventoryModel;
		private CustomizationModel _customizationModel;

		public CompleteSetsService() : base()
		{
		}

		public override void Start()
		{
			_inventoryModel = GetModel<InventoryModel>();
			_customizationModel = GetModel<CustomizationModel>();

			_inventoryModel.itemAdded.Bind(ItemAddedHandler);
			_inventoryModel.itemRemoved.Bind(ItemRemovedHandler);

			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		private void ItemAddedHandler(Tuple<uint, SourceType> itemTuple)
		{
			if(itemTuple.v1 != SourceType.START_ITEM)
			{
				Item item = _inventoryModel.GetItemById(itemTuple.v0);
				int quantity = _inventoryModel.GetItemQuantity(itemTuple.v0);

				// A setId of -1 marks an item that belongs to no set.
				if (item.setId != -1)
				{
					if (
						item.mainCategory == ItemMainCategoryType.HORSE_ITEM || 
						item.mainCategory == ItemMainCategoryType.RIDER_ITEM 
					)
					{
						// quantity == 1 limits the check to the first copy, because extra copies
						// cannot change how many set items are owned.
						if (!_inventoryModel.completeSets.Contains(item.setId) && quantity == 1)
						{
							CustomizationSet set = _customizationModel.customizationSets[item.setId];

							int itemHave = 0;
							for (int i = 0; i < set.itemIds.Count; i++)
							{
								if (_inventoryModel.GetItemQuantity(set.itemIds[i]) > 0)
								{
									itemHave++;
								}
							}

							// For example, in a four-item set, owning 4 completes the set, owning
							// 1 starts it, and owning 2 or 3 signals nothing.
							if (itemHave == set.itemIds.Count)
							{
								_inventoryModel.AddCompleteSet(item.setId);
							}
							else if(itemHave == 1)
							{
							 	_inventoryModel.setStarted.Execute(item.setId);
							}

							// Then runs the removal check for this item's uniqueId.
							ItemRemovedHandler(item.uniqueId);
						}	
					}	
				}
			}
		}

		private void ItemRemovedHandler(uint id)
		{
			Item item = _inventoryModel.GetItemById(id);

			if (item.setId != -1)
			{
				if (
					item.mainCategory == ItemMainCategoryType.HORSE_ITEM || 
					item.mainCategory == ItemMainCategoryType.RIDER_ITEM 
				)
				{
					CustomizationSet set = _customizationModel.customizationSets[item.setId];

					// Returns at the first set item still owned, so setDeleted fires only when the
					// quantity of every set item is zero.
					for (int i = 0; i < set.itemIds.Count; i++)
					{
						if (_inventoryModel.GetItemQuantity(set.itemIds[i]) > 0)
						{
							return;
						}
					}

					_inventoryModel.setDeleted.Execute(item.setId);

				}	
				
			}
		}

		public override void Update()
		{
		}

		public override void Stop()
		{
		}
	}
}
