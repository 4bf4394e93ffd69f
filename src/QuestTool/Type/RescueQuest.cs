namespace QuestTool.Type
{
	public class RescueQuest : StoryQuest
	{
		public RescueQuest()
		{
			type = QuestType.RESCUE;
		}
	}
}
