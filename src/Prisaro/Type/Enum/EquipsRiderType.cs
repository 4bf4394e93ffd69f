namespace Prisaro.Type.Enum
{
	/// <summary>
	/// The rider's genders, as indexes of an item's per-gender infos and thumbnails.
	/// </summary>
	public enum EquipsRiderType
	{
		MEN = 0,
		WOMEN = 1
	}
}
