namespace Prisaro.Type.Enum
{
	/// <summary>
	/// How a gift's sending ended: sent (NONE), or refused because the receiver's gift box or stable is full,
	/// or because the receiver's box refuses the item's category.
	/// </summary>
	public enum SendGiftErrorEnum
	{
		NONE,
		BOX_FULL,
		STABLE_FULL,
		UNALLOWED_CATEGORY
	}
}
