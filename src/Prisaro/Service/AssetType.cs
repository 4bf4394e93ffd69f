namespace Prisaro.Service
{
	public enum AssetType
	{
		PREFAB_ASSET
	}
}
