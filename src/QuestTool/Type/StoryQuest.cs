namespace QuestTool.Type
{
	public class StoryQuest : AbstractQuest
	{
		private int _mainQuestId;
		private bool _mandatoryQuest;

		public int mainQuestId
		{
			get { return _mainQuestId; }
			set { _mainQuestId = value; }
		}

		public bool mandatoryQuest
		{
			get { return _mandatoryQuest; }
			set { _mandatoryQuest = value; }
		}
	}
}
