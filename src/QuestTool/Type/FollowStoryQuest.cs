namespace QuestTool.Type
{
	public class FollowStoryQuest : StoryQuest
	{
		public FollowStoryQuest()
		{
			type = QuestType.FOLLOW;
		}
	}
}
