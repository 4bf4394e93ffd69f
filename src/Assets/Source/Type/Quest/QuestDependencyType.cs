namespace Assets.Source.Type.Quest
{
	public enum QuestDependencyType
	{
		WORLD,
		UI
	}
}
