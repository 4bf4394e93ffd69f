using System.Collections.Generic;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Type.Customization
{
	public class LoadingItemAsset
	{
		public uint itemId;
		public ItemSubCategoryType subCategory;
		public MeshInfos meshInfos;
		public TextureInfos textureInfos;
		public MaterialInfos materialInfos;
		public Dictionary<string, GameObject> meshAssets;
		public Dictionary<string, Texture2D> textureAssets;

		public LoadingItemAsset(uint itemId, ItemSubCategoryType subCategory)
		{
			this.itemId = itemId;
			this.subCategory = subCategory;
		}
	}
}
