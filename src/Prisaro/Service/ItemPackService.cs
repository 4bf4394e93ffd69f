using Avocadow.Type;
using Ownion.Service;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Service
{
	public class ItemPackService : AbstractService
	{
		private InventoryModel _inventoryModel;

		public ItemPackService() : base()
		{
		}

		public override void Start()
		{
			_inventoryModel = GetModel<InventoryModel>();
			_inventoryModel.itemAdded.Bind(ItemAddedHandler);

			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		private void ItemAddedHandler(Tuple<uint, SourceType> itemTuple)
		{
			ItemPack itemPack = _inventoryModel.GetItemPack(itemTuple.v0);

			if (itemPack != null)
			{
				Dispatcher.Dispatch(new ConsumeItemPackEvent(ConsumeItemPackEvent.CONSUME_ITEM_PACK, itemPack, itemTuple.v1));
			}
		}

		public override void Update()
		{
		}

		public override void Stop()
		{
		}

		public override void Destroy()
		{
			_inventoryModel.itemAdded.Unbind(ItemAddedHandler);
		}
	}
}
