using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class EndStoryQuestController : AbstractController
	{
		public override void Execute()
		{
			MSDKGamePreferences.SetInt(MSDKGamePreferences.PENDING_END_QUEST, GetDuplicate<QuestModel>(GetModel<ApplicationModel>().sceneId).mainQuestActive.mainQuestId);
		}
	}
}
