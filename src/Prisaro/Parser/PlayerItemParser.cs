using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type;

namespace Prisaro.Parser
{
	public class PlayerItemParser
	{
		public static readonly string PLAYER_ITEMS_ROOT = "player_items";
		public static readonly string PLAYER_ITEM_ID = "item_id";
		public static readonly string PLAYER_ITEM_QUANTITY = "quantity";

		public static List<PlayerItem> Parse(JSON json)
		{
			List<PlayerItem> playerItems = new List<PlayerItem>();
			foreach (JSON itemJSON in json.ToArray<JSON>(PLAYER_ITEMS_ROOT))
			{
				playerItems.Add(new PlayerItem(itemJSON.ToUInt32(PLAYER_ITEM_ID), itemJSON.ToInt(PLAYER_ITEM_QUANTITY)));
			}
			return playerItems;
		}
	}
}
