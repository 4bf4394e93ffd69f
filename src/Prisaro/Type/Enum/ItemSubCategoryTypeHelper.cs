using System.Collections.Generic;

namespace Prisaro.Type.Enum
{
	/// <summary>
	/// The item subcategories the rider wears and those a horse wears, and the color subcategory of an item's
	/// subcategory.
	/// </summary>
	public static class ItemSubCategoryTypeHelper
	{
		public static readonly List<ItemSubCategoryType> RIDER_SUBCATEGORIES = new List<ItemSubCategoryType>()
		{
			ItemSubCategoryType.BOOTS,
			ItemSubCategoryType.FACE,
			ItemSubCategoryType.GLOVES,
			ItemSubCategoryType.HAIR_COLOR,
			ItemSubCategoryType.HAIR_CUT,
			ItemSubCategoryType.HAT,
			ItemSubCategoryType.PANT,
			ItemSubCategoryType.SKIN,
			ItemSubCategoryType.TORSO,
			ItemSubCategoryType.HAT_COLOR
		};

		public static readonly List<ItemSubCategoryType> HORSE_SUBCATEGORIES = new List<ItemSubCategoryType>()
		{
			ItemSubCategoryType.COAT_PATTERN,
			ItemSubCategoryType.LEGS_PATTERN,
			ItemSubCategoryType.MANE,
			ItemSubCategoryType.MASK,
			ItemSubCategoryType.PRIMARY_COAT,
			ItemSubCategoryType.REINS,
			ItemSubCategoryType.SADDLE,
			ItemSubCategoryType.SADDLE_CLOTH,
			ItemSubCategoryType.SECONDARY_COAT,
			ItemSubCategoryType.SOCKS,
			ItemSubCategoryType.TAIL,
			ItemSubCategoryType.TERTIARY_COAT,
			ItemSubCategoryType.MANE_COLOR,
			ItemSubCategoryType.TAIL_COLOR
		};

		/// <summary>The subcategory of the colors of an item of that subcategory (NONE: it has no colors).</summary>
		public static ItemSubCategoryType GetVariantCategoryType(ItemSubCategoryType subCategory)
		{
			switch (subCategory)
			{
				case ItemSubCategoryType.HAT: return ItemSubCategoryType.HAT_COLOR;
				case ItemSubCategoryType.MANE: return ItemSubCategoryType.MANE_COLOR;
				case ItemSubCategoryType.TAIL: return ItemSubCategoryType.TAIL_COLOR;
				default: return ItemSubCategoryType.NONE;
			}
		}
	}
}
