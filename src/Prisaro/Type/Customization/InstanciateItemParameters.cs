namespace Prisaro.Type.Customization
{
	public class InstanciateItemParameters
	{
		public CustomizationOwner owner;
		public LoadingItemAsset loadingItemAsset;
		public bool instanciateMeshInfos;
		public bool instanciateTextureInfos;
		public bool instanciateMaterialInfos;

		public InstanciateItemParameters(CustomizationOwner owner, LoadingItemAsset loadingItemAsset, bool instanciateMeshInfos, bool instanciateTextureInfos, bool instanciateMaterialInfos)
		{
			this.owner = owner;
			this.loadingItemAsset = loadingItemAsset;
			this.instanciateMeshInfos = instanciateMeshInfos;
			this.instanciateTextureInfos = instanciateTextureInfos;
			this.instanciateMaterialInfos = instanciateMaterialInfos;
		}
	}
}
