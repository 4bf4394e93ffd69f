using System.Collections.Generic;
using Json.Parser;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Parser
{
	public class CyclicStoreItemParser
	{
		public static readonly string CYCLIC_SHOP_ITEMS_ROOT = "cyclic_shop_items";
		public static readonly string CYCLIC_SHOP_ITEM_ID = "item_id";
		public static readonly string CYCLIC_SHOP_ITEM_DISCOUNT = "discount";
		public static readonly string CYCLIC_SHOP_ITEM_AVAILABLE = "available";
		public static readonly string CYCLIC_SHOP_UNLOCKED = "unlocked";

		public static List<StoreItem> Parse(JSON json)
		{
			List<StoreItem> storeItems = new List<StoreItem>();
			int lastUnlockedIndex = json.ToInt(CYCLIC_SHOP_UNLOCKED);
			JSON[] items = json.ToArray<JSON>(CYCLIC_SHOP_ITEMS_ROOT);
			for (int i = 0; i < items.Length; i++)
			{
				StoreItem storeItem = new StoreItem(items[i].ToUInt32(CYCLIC_SHOP_ITEM_ID));
				storeItem.discount = items[i].ToUInt32(CYCLIC_SHOP_ITEM_DISCOUNT);
				storeItem.isAvailable = items[i].ToBoolean(CYCLIC_SHOP_ITEM_AVAILABLE);
				storeItem.isUnlocked = i <= lastUnlockedIndex;
				storeItem.isUnlockable = i == lastUnlockedIndex + 1;
				storeItems.Add(storeItem);
			}
			return storeItems;
		}

		public static CyclicStoreConfiguration ParseConfiguration(JSON json, LoadAssetService loadAssetService)
		{
			int slotCount = json.ToArray<JSON>(CYCLIC_SHOP_ITEMS_ROOT).Length;
			int unlockPrice = GameSettingsParser.GetInt(GameSettingsParser.FIELD_CYCLIC_SHOP_UNLOCK_PRICE, loadAssetService);
			int[] unlockPrices = new int[slotCount];
			for (int i = 0; i < slotCount; i++)
			{
				unlockPrices[i] = unlockPrice;
			}
			return new CyclicStoreConfiguration(GameSettingsParser.GetInt(GameSettingsParser.FIELD_CYCLIC_SHOP_REFRESH_PRICE, loadAssetService), false, unlockPrices, new bool[slotCount]);
		}
	}
}
