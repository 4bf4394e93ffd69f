namespace QuestTool.Type
{
	public class GatherInfoStoryQuest : StoryQuest
	{
		public GatherInfoStoryQuest()
		{
			type = QuestType.GATHER_INFO;
		}
	}
}
