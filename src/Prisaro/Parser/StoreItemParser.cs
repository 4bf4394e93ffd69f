/*
 * Reads the "shop_items" array of a JSON object into a dictionary of store items keyed by item id,
 * each with an optional identifier and a required discount.
 */
using System;
using System.Collections.Generic;
using Json.Parser;
using UnityEngine;
using Prisaro.Type;

namespace Prisaro.Parser
{
    public class StoreItemParser
    {
        static private readonly string SHOP_ITEMS_ROOT = "shop_items";
        static private readonly string SHOP_ITEM_ID = "item_id";
        static private readonly string SHOP_ITEM_IDENTIFIER = "identifier";
        static private readonly string SHOP_ITEM_DISCOUNT = "discount";

        public static Dictionary<uint, Type.StoreItem> Parse(JSON json)
        {
            Dictionary<uint, Type.StoreItem> storeItems = new Dictionary<uint, Type.StoreItem>();
            JSON[] items = json.ToArray<JSON>(SHOP_ITEMS_ROOT);
            for (int i = 0; i < items.Length; i++)
            {
                Type.StoreItem item = new Type.StoreItem(items[i].ToUInt32(SHOP_ITEM_ID));
                // The identifier is set only when the field is present; otherwise the value
                // StoreItem starts with is kept.
                if (items[i].fields.ContainsKey(SHOP_ITEM_IDENTIFIER))
                {
                    item.identifier = items[i].ToString(SHOP_ITEM_IDENTIFIER);
                }
                item.discount = items[i].ToUInt32(SHOP_ITEM_DISCOUNT);
                // Dictionary.Add throws ArgumentException if two items share an item_id.
                storeItems.Add(item.itemId, item);
            }
            return storeItems;
        }
    }
}
