namespace QuestTool.Type
{
	public class SwitchMirrorStoryQuest : StoryQuest
	{
		public SwitchMirrorStoryQuest()
		{
			type = QuestType.SWITCH_MIRROR;
		}
	}
}
