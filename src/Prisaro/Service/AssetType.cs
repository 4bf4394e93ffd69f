namespace Prisaro.Service
{
	/// <summary>
	/// What kind of asset an Asset holds.
	/// </summary>
	public enum AssetType
	{
		PREFAB_ASSET
	}
}
