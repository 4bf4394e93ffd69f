namespace QuestTool.Type
{
	public class RaceStoryQuest : StoryQuest
	{
		public RaceStoryQuest()
		{
			type = QuestType.RACE;
		}
	}
}
