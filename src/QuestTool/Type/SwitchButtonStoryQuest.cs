namespace QuestTool.Type
{
	public class SwitchButtonStoryQuest : StoryQuest
	{
		public SwitchButtonStoryQuest()
		{
			type = QuestType.SWITCH_BUTTON;
		}
	}
}
