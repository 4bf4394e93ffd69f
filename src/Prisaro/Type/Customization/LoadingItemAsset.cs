using System.Collections.Generic;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Type.Customization
{
	/// <summary>
	/// An item being put on its owner: its mesh, texture and material infos for the owner's gender, and the
	/// meshes and textures loaded for them by name (null until loaded).
	/// </summary>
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
