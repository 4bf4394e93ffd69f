namespace Prisaro.Type.Enum
{
	public enum SendGiftErrorEnum
	{
		NONE,
		BOX_FULL,
		STABLE_FULL,
		UNALLOWED_CATEGORY
	}
}
