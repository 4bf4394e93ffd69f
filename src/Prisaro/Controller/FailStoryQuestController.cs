using Assets.Source.Type.Enum;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using QuestTool.Enum;

namespace Prisaro.Controller
{
	public class FailStoryQuestController : AbstractController
	{
		public override void Execute()
		{
			SharedQuestDataModel sharedQuestModel = GetModel<SharedQuestDataModel>();
			MapModel mapModel = GetModel<MapModel>();
			sharedQuestModel.storyQuestState = QuestState.WAITING;
			sharedQuestModel.storyQuestObjectives = 0;
			Dispatcher.Dispatch(new QuestEvent(QuestEvent.INIT_QUESTS, (MapEnum)mapModel.sceneId, sharedQuestModel.storyQuestId));
		}
	}
}
