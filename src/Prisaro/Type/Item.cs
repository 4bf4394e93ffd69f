using System.Collections.Generic;
using Prisaro.Type.Enum;

namespace Prisaro.Type
{
	/// <summary>
	/// An item of the game: horse and rider gear, consumables. Its id (uniqueId), categories, the set it belongs
	/// to, whether it is what a horse or the rider wears by default, its thumbnails (the item's and its
	/// wearer's), the colors it comes in.
	/// </summary>
	public class Item
	{
		public uint uniqueId;
		public ItemMainCategoryType mainCategory;
		public ItemSubCategoryType subCategory;
		public int setId;
		public bool defaultItem;
		public string[] thumbnailNames;
		public List<ColorVariant> colorVariants;
	}
}
