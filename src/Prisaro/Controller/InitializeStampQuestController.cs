using Json.Parser;
using Ownion.Controller;
using OwnionLang.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using QuestTool.Parser;
using QuestTool.Quest.PersonalityStamp;

namespace Prisaro.Controller
{
	public class InitializeStampQuestController : AbstractController
	{
		public static readonly string STAMP_QUESTS_JSON = "JSON/Quests/PersonalityStamps";
		private static readonly string STAMP_QUESTS = "personalityStamps";

		private LangModel _langModel;
		private LoadAssetService _loadAssetService;

		public override void CreationComplete()
		{
			_langModel = GetModel<LangModel>();
			_loadAssetService = GetService<LoadAssetService>();
		}

		public override void Execute()
		{
			QuestEvent questEvent = GetEvent<QuestEvent>();
			if (questEvent.startQuestId >= 0)
			{
				return;
			}
			JSON json = new JSON();
			json.serialized = _loadAssetService.LoadGameInfoTextAsset(STAMP_QUESTS_JSON).text;
			foreach (JSON data in json.ToArray<JSON>(STAMP_QUESTS))
			{
				PersonalityStampQuest quest = QuestParser.ParsePersonalityStamp(data);
				InitializeStoryQuestController.Translate(quest, _langModel);
				GetDuplicate<QuestModel>((int)questEvent.map).stampQuests.Add(quest);
			}
			_loadAssetService.DoneWith(STAMP_QUESTS_JSON);
		}
	}
}
