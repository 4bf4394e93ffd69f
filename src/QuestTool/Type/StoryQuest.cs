namespace QuestTool.Type
{
	/// <summary>
	/// A quest of the story: mainQuestId is its place in the main story; a mandatory quest (the tutorial's) can't
	/// be cancelled.
	/// </summary>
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
