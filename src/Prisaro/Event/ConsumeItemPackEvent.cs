/*
 * Event carrying an item pack and its source type under the CONSUME_ITEM_PACK id; both are public
 * fields, so a handler can overwrite them after construction.
 */
using Ownion.Event;

using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Event
{
	public class ConsumeItemPackEvent: MVCEvent
	{
		public ItemPack itemPack;
		public SourceType sourceType;

		//Consume an item pack and add items in inventory
		public static readonly int CONSUME_ITEM_PACK = EventIdProvider.GetNextId("StoreEvent.CONSUME_ITEM_PACK");

		public ConsumeItemPackEvent(int eventId, ItemPack itemPack, SourceType sourceType)
			: base(eventId)
		{
			this.itemPack = itemPack;
			this.sourceType = sourceType;
		}
	}
}
