namespace Prisaro.Type.Customization
{
	public class DestroyItemParameters
	{
		public CustomizationOwner owner;
		public LoadingItemAsset loadingItemAsset;
		public bool destroyMeshInfos;
		public bool destroyTextureInfos;
		public bool destroyMaterialInfos;

		public DestroyItemParameters(CustomizationOwner owner, LoadingItemAsset loadingItemAsset, bool destroyMeshInfos, bool destroyTextureInfos, bool destroyMaterialInfos)
		{
			this.owner = owner;
			this.loadingItemAsset = loadingItemAsset;
			this.destroyMeshInfos = destroyMeshInfos;
			this.destroyTextureInfos = destroyTextureInfos;
			this.destroyMaterialInfos = destroyMaterialInfos;
		}
	}
}
