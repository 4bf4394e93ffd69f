namespace QuestTool.Type
{
	public class HuntStoryQuest : StoryQuest
	{
		public HuntStoryQuest()
		{
			type = QuestType.HUNT;
		}
	}
}
