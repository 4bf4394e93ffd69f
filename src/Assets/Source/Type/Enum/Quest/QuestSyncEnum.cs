namespace Assets.Source.Type.Enum.Quest
{
	[System.Flags]
	public enum QuestSyncEnum
	{
		NONE = 0,
		OBJECTIVE = 1,
		STATE = 2
	}
}
