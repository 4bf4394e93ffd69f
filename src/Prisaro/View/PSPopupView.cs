using OwnionLang.Model;
using Prisaro.Model;
using Prisaro.Type;
using QuestTool.Quest.PersonalityStamp;

namespace Prisaro.View
{
	public class PSPopupView : NavigationPopup
	{
		public void FillPSQuestPopup(PersonalityStampQuest stampQuest, Horse currentHorse, LangModel langModel, NavigationModel navigationModel)
		{
			FillPopup(navigationModel);
			UpdateText("Title", stampQuest.title);
		}
	}
}
