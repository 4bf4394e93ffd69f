using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Parser
{
	public class ItemsParser : AbstractParser<Item>
	{
		public static readonly string ITEMS_ROOT = "items";
		public static readonly string ITEM_ID = "id";
		public static readonly string ITEM_MAIN_CATEGORY = "main_category";
		public static readonly string ITEM_SUB_CATEGORY = "sub_category";
		public static readonly string ITEM_SET_ID = "set_id";
		public static readonly string ITEM_DEFAULT = "default";
		public static readonly string ITEM_LOCALIZED_NAME_ID = "localized_name_id";
		public static readonly string ITEM_TRANSLATION_FILE = "translation_file";
		public static readonly string ITEM_THUMBNAILS = "thumbnails";
		public static readonly string ITEM_MESH_INFOS = "mesh_infos";
		public static readonly string ITEM_TEXTURE_INFOS = "texture_infos";
		public static readonly string ITEM_MATERIAL_INFOS = "material_infos";
		public static readonly string ITEM_HARD_CURRENCY = "hard_currency";
		public static readonly string ITEM_SOFT_CURRENCY = "soft_currency";
		public static readonly string ITEM_COLOR_VARIANTS = "color_variants";
		public static readonly string COLOR_VARIANT_ITEM_ID = "item_id";
		public static readonly string COLOR_VARIANT_COLOR = "color";
		public static readonly string COLOR_VARIANT_PICKER_COLOR = "picker_color";

		public override List<Item> Parse(string itemsSerialized)
		{
			JSON json = new JSON();
			json.serialized = itemsSerialized;
			List<Item> items = new List<Item>();
			foreach (JSON itemJSON in json.ToArray<JSON>(ITEMS_ROOT))
			{
				items.Add(ParseItem(itemJSON));
			}
			return items;
		}

		private static Item ParseItem(JSON itemJSON)
		{
			Item item = new Item(itemJSON.ToUInt32(ITEM_ID));
			item.mainCategory = (ItemMainCategoryType)itemJSON.ToInt(ITEM_MAIN_CATEGORY);
			item.subCategory = (ItemSubCategoryType)itemJSON.ToInt(ITEM_SUB_CATEGORY);
			item.setId = itemJSON.fields.ContainsKey(ITEM_SET_ID) ? itemJSON.ToInt(ITEM_SET_ID) : -1;
			item.defaultItem = itemJSON.ToBoolean(ITEM_DEFAULT);
			item.localizedNameId = itemJSON.ToString(ITEM_LOCALIZED_NAME_ID);
			item.translationFile = itemJSON.ToString(ITEM_TRANSLATION_FILE);
			item.thumbnailNames = itemJSON.fields.ContainsKey(ITEM_THUMBNAILS) ? itemJSON.ToArray<string>(ITEM_THUMBNAILS) : null;
			item.meshInfosIds = itemJSON.fields.ContainsKey(ITEM_MESH_INFOS) ? itemJSON.ToArray<int>(ITEM_MESH_INFOS) : null;
			item.textureInfosIds = itemJSON.fields.ContainsKey(ITEM_TEXTURE_INFOS) ? itemJSON.ToArray<int>(ITEM_TEXTURE_INFOS) : null;
			item.materialInfosIds = itemJSON.fields.ContainsKey(ITEM_MATERIAL_INFOS) ? itemJSON.ToArray<int>(ITEM_MATERIAL_INFOS) : null;
			item.price = new Price(itemJSON.ToInt(ITEM_HARD_CURRENCY), itemJSON.ToInt(ITEM_SOFT_CURRENCY));

			if (itemJSON.fields.ContainsKey(ITEM_COLOR_VARIANTS))
			{
				item.colorVariants = new List<ColorVariant>();
				foreach (JSON variantJSON in itemJSON.ToArray<JSON>(ITEM_COLOR_VARIANTS))
				{
					item.colorVariants.Add(new ColorVariant(variantJSON.ToUInt32(COLOR_VARIANT_ITEM_ID), ToColor(variantJSON.ToArray<float>(COLOR_VARIANT_COLOR)), ToColor(variantJSON.ToArray<float>(COLOR_VARIANT_PICKER_COLOR))));
				}
			}
			return item;
		}

		private static Color ToColor(float[] rgba)
		{
			return rgba.Length > 3 ? new Color(rgba[0], rgba[1], rgba[2], rgba[3]) : new Color(rgba[0], rgba[1], rgba[2]);
		}
	}
}
