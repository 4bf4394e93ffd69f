namespace QuestTool.Type
{
	public class PursuitStoryQuest : StoryQuest
	{
		public PursuitStoryQuest()
		{
			type = QuestType.PURSUIT;
		}
	}
}
