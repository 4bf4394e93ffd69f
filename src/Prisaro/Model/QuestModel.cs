using Ownion.Model;
using QuestTool.Type;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The quests of a map (one model for each map): the story quest running there; mainQuestActiveChanged tells
	/// each change of it.
	/// </summary>
	public class QuestModel : AbstractStateModel
	{
		private StoryQuest _mainQuestActive;
		private Signal<bool> _mainQuestActiveChanged = new Signal<bool>();

		public StoryQuest mainQuestActive
		{
			get { return _mainQuestActive; }
			set
			{
				_mainQuestActive = value;
				_mainQuestActiveChanged.Execute(value != null);
			}
		}

		public Signal<bool> mainQuestActiveChanged
		{
			get { return _mainQuestActiveChanged; }
		}

		public override void Destroy()
		{
			base.Destroy();
			_mainQuestActiveChanged.Dispose();
		}
	}
}
