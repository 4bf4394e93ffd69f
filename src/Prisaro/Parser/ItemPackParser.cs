using System.Collections.Generic;
using Avocadow.Type;
using Json.Parser;
using Prisaro.Helper;
using Prisaro.Type;

namespace Prisaro.Parser
{
	public class ItemPackParser : AbstractParser<ItemPack>
	{
		public static readonly string PACKS_ROOT = "packs";
		public static readonly string PACK_ID = "id";
		public static readonly string PACK_ITEMS = "items";
		public static readonly string PACK_ITEM_ID = "item_id";
		public static readonly string PACK_ITEM_QUANTITY = "quantity";
		public static readonly string PACK_SOFT_CURRENCY = "soft_currency";
		public static readonly string PACK_HARD_CURRENCY = "hard_currency";
		public static readonly string PACK_HORSE_ID = "horse_id";

		public override List<ItemPack> Parse(string packsSerialized)
		{
			JSON json = new JSON();
			json.serialized = packsSerialized;
			List<ItemPack> packs = new List<ItemPack>();
			foreach (JSON packJSON in json.ToArray<JSON>(PACKS_ROOT))
			{
				List<Tuple<uint, uint>> itemIds = new List<Tuple<uint, uint>>();
				foreach (JSON itemJSON in packJSON.ToArray<JSON>(PACK_ITEMS))
				{
					itemIds.Add(new Tuple<uint, uint>(itemJSON.ToUInt32(PACK_ITEM_ID), itemJSON.ToUInt32(PACK_ITEM_QUANTITY)));
				}
				IdentifierWrapper horseIdWrapper = packJSON[PACK_HORSE_ID] != null ? new IdentifierWrapper(packJSON.ToUInt32(PACK_HORSE_ID)) : new IdentifierWrapper();
				packs.Add(new ItemPack(packJSON.ToUInt32(PACK_ID), itemIds, packJSON.ToInt(PACK_SOFT_CURRENCY), packJSON.ToInt(PACK_HARD_CURRENCY), horseIdWrapper));
			}
			return packs;
		}
	}
}
