using Json.Parser;
using Ownion.Model;
using QuestTool.Enum;

namespace Prisaro.Model
{
	public class SharedQuestDataModel : IModel
	{
		private int _storyQuestId;
		private QuestState _storyQuestState;
		private int _storyQuestObjectives;
		private JSON[] _challenges = new JSON[0];

		public int storyQuestId
		{
			get { return _storyQuestId; }
			set { _storyQuestId = value; }
		}

		public QuestState storyQuestState
		{
			get { return _storyQuestState; }
			set { _storyQuestState = value; }
		}

		public int storyQuestObjectives
		{
			get { return _storyQuestObjectives; }
			set { _storyQuestObjectives = value; }
		}

		public JSON[] challenges
		{
			get { return _challenges; }
			set { _challenges = value; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
