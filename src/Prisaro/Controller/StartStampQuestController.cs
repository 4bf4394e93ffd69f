using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using QuestTool.Enum;
using QuestTool.Quest.PersonalityStamp;

namespace Prisaro.Controller
{
	public class StartStampQuestController : AbstractController
	{
		public override void Execute()
		{
			PersonalityStampQuest quest = GetEvent<QuestEvent>().quest as PersonalityStampQuest;
			Horse horse = GetModel<HorsesModel>().GetCurrentHorse();
			quest.stateChanged.Bind(state =>
			{
				if (state == QuestState.SUCCESS)
				{
					Dispatcher.Dispatch(new HorseEvent(HorseEvent.ADD_STAMP, horse, quest.stamp));
				}
			});
		}
	}
}
