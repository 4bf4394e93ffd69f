namespace Prisaro.Type.Enum
{
	public enum QuestPopupsState
	{
		BEFORE = 1,
		END = 2,
		FAIL = 4
	}
}
