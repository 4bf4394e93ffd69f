namespace QuestTool.Type
{
	public class SwitchSymbolStoryQuest : StoryQuest
	{
		public SwitchSymbolStoryQuest()
		{
			type = QuestType.SWITCH_SYMBOL;
		}
	}
}
