using System.Collections.Generic;

namespace Prisaro.Type.Enum
{
	public static class ItemSubCategoryTypeHelper
	{
		public static readonly List<ItemSubCategoryType> RIDER_COLOR_VARIANT_SUBCATEGORIES = new List<ItemSubCategoryType>
		{
			ItemSubCategoryType.HAIR_COLOR,
			ItemSubCategoryType.HAT_COLOR
		};

		public static readonly List<ItemSubCategoryType> HORSE_COLOR_VARIANT_SUBCATEGORIES = new List<ItemSubCategoryType>
		{
			ItemSubCategoryType.MANE_COLOR,
			ItemSubCategoryType.TAIL_COLOR
		};

		public static readonly List<ItemSubCategoryType> RIDER_SUBCATEGORIES = new List<ItemSubCategoryType>
		{
			ItemSubCategoryType.BOOTS,
			ItemSubCategoryType.FACE,
			ItemSubCategoryType.GLOVES,
			ItemSubCategoryType.HAIR_COLOR,
			ItemSubCategoryType.HAIR_CUT,
			ItemSubCategoryType.HAT,
			ItemSubCategoryType.HAT_COLOR,
			ItemSubCategoryType.PANT,
			ItemSubCategoryType.SKIN,
			ItemSubCategoryType.TORSO
		};

		public static readonly List<ItemSubCategoryType> HORSE_SUBCATEGORIES = new List<ItemSubCategoryType>
		{
			ItemSubCategoryType.COAT_PATTERN,
			ItemSubCategoryType.LEGS_PATTERN,
			ItemSubCategoryType.MANE,
			ItemSubCategoryType.MANE_COLOR,
			ItemSubCategoryType.MASK,
			ItemSubCategoryType.PRIMARY_COAT,
			ItemSubCategoryType.REINS,
			ItemSubCategoryType.SADDLE,
			ItemSubCategoryType.SADDLE_CLOTH,
			ItemSubCategoryType.SECONDARY_COAT,
			ItemSubCategoryType.SOCKS,
			ItemSubCategoryType.TAIL,
			ItemSubCategoryType.TAIL_COLOR,
			ItemSubCategoryType.TERTIARY_COAT
		};

		public static ItemSubCategoryType GetVariantCategoryType(this ItemSubCategoryType subCategory)
		{
			switch (subCategory)
			{
				case ItemSubCategoryType.HAIR_CUT:
					return ItemSubCategoryType.HAIR_COLOR;
				case ItemSubCategoryType.HAT:
					return ItemSubCategoryType.HAT_COLOR;
				case ItemSubCategoryType.MANE:
					return ItemSubCategoryType.MANE_COLOR;
				case ItemSubCategoryType.TAIL:
					return ItemSubCategoryType.TAIL_COLOR;
				default:
					return ItemSubCategoryType.NONE;
			}
		}
	}
}
