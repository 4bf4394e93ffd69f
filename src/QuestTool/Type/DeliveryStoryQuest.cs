namespace QuestTool.Type
{
	public class DeliveryStoryQuest : StoryQuest
	{
		public DeliveryStoryQuest()
		{
			type = QuestType.DELIVERY;
		}
	}
}
