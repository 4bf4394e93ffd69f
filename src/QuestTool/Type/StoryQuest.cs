namespace QuestTool.Type
{
	/// <summary>
	/// A quest of the story: mainQuestId is its place in the main story.
	/// </summary>
	public class StoryQuest : AbstractQuest
	{
		private int _mainQuestId;

		public int mainQuestId
		{
			get { return _mainQuestId; }
			set { _mainQuestId = value; }
		}
	}
}
