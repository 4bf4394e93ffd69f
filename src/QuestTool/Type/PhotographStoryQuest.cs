namespace QuestTool.Type
{
	public class PhotographStoryQuest : StoryQuest
	{
		public PhotographStoryQuest()
		{
			type = QuestType.PHOTOGRAPH;
		}
	}
}
