using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.RenderTools
{
	public static class TextureGrid
	{
		private static readonly int _COLUMNS = 4;
		private static readonly int _ROWS = 3;

		public static Vector4 GetItemSubCategoryGridInfos(ItemSubCategoryType subCategory)
		{
			int index = ItemSubCategoryTypeHelper.RIDER_SUBCATEGORIES.IndexOf(subCategory);
			float width = 1f / _COLUMNS;
			float height = 1f / _ROWS;
			return new Vector4((index % _COLUMNS) * width, (index / _COLUMNS) * height, width, height);
		}
	}
}
