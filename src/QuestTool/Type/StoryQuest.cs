namespace QuestTool.Type
{
	public class StoryQuest : AbstractQuest
	{
		private int _mainQuestId;
		private bool _mandatoryQuest;
		private QuestGiver _questGiver;
		private int _activityMask;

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

		public QuestGiver questGiver
		{
			get { return _questGiver; }
			set { _questGiver = value; }
		}

		public int activityMask
		{
			get { return _activityMask; }
			set { _activityMask = value; }
		}
	}
}
