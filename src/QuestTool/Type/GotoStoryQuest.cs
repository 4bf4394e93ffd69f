namespace QuestTool.Type
{
	public class GotoStoryQuest : StoryQuest
	{
		public GotoStoryQuest()
		{
			type = QuestType.GO_TO;
		}
	}
}
