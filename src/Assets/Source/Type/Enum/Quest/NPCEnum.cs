namespace Assets.Source.Type.Enum.Quest
{
	public enum NPCEnum
	{
		NONE = -1,
		UNDEFINED = NONE,
		AGREA
	}
}
