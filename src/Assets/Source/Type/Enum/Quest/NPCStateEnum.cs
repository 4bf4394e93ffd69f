namespace Assets.Source.Type.Enum.Quest
{
	public enum NPCStateEnum
	{
		INVISIBLE,
		WITH_USER,
		ON_HORSE
	}
}
