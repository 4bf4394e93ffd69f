using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using QuestTool.Quest.PersonalityStamp;

namespace Prisaro.Controller
{
	public class ChangeStampQuestController : AbstractController
	{
		private QuestModel _questModel;

		public override void CreationComplete()
		{
			_questModel = GetDuplicate<QuestModel>(GetModel<ApplicationModel>().sceneId);
		}

		public override void Execute()
		{
			_questModel.stampQuestActive = GetEvent<QuestEvent>().quest as PersonalityStampQuest;
		}
	}
}
