using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class AddInventoryItemController : AbstractController
	{
		private InventoryModel _inventoryModel;

		public override void CreationComplete()
		{
			_inventoryModel = GetModel<InventoryModel>();
		}

		public override void Execute()
		{
			PlayerItemEvent playerItemEvent = GetEvent<PlayerItemEvent>();
			List<uint> items = playerItemEvent.items != null ? playerItemEvent.items : new List<uint> { playerItemEvent.item };
			for (int i = 0; i < items.Count; i++)
			{
				_inventoryModel.AddPlayerItem(items[i], playerItemEvent.source, 1);
			}
		}
	}
}
