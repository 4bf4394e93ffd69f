using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using OwnionLang.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using QuestTool.Enum;
using QuestTool.Parser;
using QuestTool.Type;

namespace Prisaro.Controller
{
	public class InitializeStoryQuestController : AbstractController
	{
		public static readonly string STORY_QUESTS_JSON = "JSON/Quests/StoryQuests";

		private UserModel _userModel;
		private SharedQuestDataModel _sharedQuestModel;
		private InventoryModel _inventoryModel;
		private LangModel _langModel;
		private LoadAssetService _loadAssetService;

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
			_sharedQuestModel = GetModel<SharedQuestDataModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_langModel = GetModel<LangModel>();
			_loadAssetService = GetService<LoadAssetService>();
		}

		public override void Execute()
		{
			QuestEvent questEvent = GetEvent<QuestEvent>();
			if (questEvent.startQuestId < 0)
			{
				_sharedQuestModel.storyQuestId = _userModel.storyQuestId;
				_sharedQuestModel.storyQuestState = (QuestState)_userModel.storyQuestState;
				_sharedQuestModel.storyQuestObjectives = _userModel.storyQuestObjectives;
			}

			JSON json = new JSON();
			json.serialized = _loadAssetService.LoadGameInfoTextAsset(STORY_QUESTS_JSON).text;
			StoryQuest quest = null;
			foreach (JSON data in json.ToArray<JSON>("quests"))
			{
				if (data.ToInt("id") == _sharedQuestModel.storyQuestId)
				{
					quest = QuestParser.Parse(data);
				}
			}
			_loadAssetService.DoneWith(STORY_QUESTS_JSON);

			if (quest != null)
			{
				quest.state = _sharedQuestModel.storyQuestState;
				quest.objectivesCompleted = _sharedQuestModel.storyQuestObjectives;
				foreach (int itemId in quest.itemsIdRewards)
				{
					quest.itemRewards.Add(itemId >= 0 ? _inventoryModel.GetItemById((uint)itemId) : null);
				}
				Translate(quest, _langModel);
			}
			StoryQuest ended = GetDuplicate<QuestModel>((int)questEvent.map).mainQuestActive;
			GetDuplicate<QuestModel>((int)questEvent.map).mainQuestActive = quest;

			if (questEvent.startQuestId >= 0)
			{
				Dispatcher.Dispatch(new QuestEvent(QuestEvent.CHANGE_STORY_QUEST_STATE, _sharedQuestModel.storyQuestState));
			}
			if (ended != null && ended.state == QuestState.SUCCESS)
			{
				Dispatcher.Dispatch(new MVCEvent<int>(CrossRewardEvent.CHECK_QUEST_CROSS_REWARD, ended.mainQuestId));
				if (quest != null)
				{
					Dispatcher.Dispatch(new MVCEvent<JSON>(TimedPackEvent.TIMED_PACK_INITIALIZATION, null));
					Dispatcher.Dispatch(new TimedPackEvent(TimedPackEvent.CHECK_QUEST_PACK, quest.mainQuestId));
				}
			}
		}

		public static void Translate(AbstractQuest quest, LangModel langModel)
		{
			for (int i = 0; i < quest.textKeys.Count; i++)
			{
				quest.texts[quest.textIndex[i]] = langModel.GetText(langModel.LoadFileFromName(quest.textFiles[i]), quest.textKeys[i]);
			}
		}
	}
}
