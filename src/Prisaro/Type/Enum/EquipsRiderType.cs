namespace Prisaro.Type.Enum
{
	public enum EquipsRiderType
	{
		MEN = 0,
		WOMEN = 1
	}
}
