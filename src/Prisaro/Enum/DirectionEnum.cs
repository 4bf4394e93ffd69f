namespace Prisaro.Enum
{
	public enum DirectionEnum
	{
		TOP,
		TOP_RIGHT,
		RIGHT,
		BOTTOM_RIGHT,
		BOTTOM,
		BOTTOM_LEFT,
		LEFT,
		TOP_LEFT
	}
}
