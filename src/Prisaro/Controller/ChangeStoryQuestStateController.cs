using System.Collections.Generic;
using Assets.Source.Type.Enum.Quest;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using QuestTool.Enum;
using QuestTool.Type;

namespace Prisaro.Controller
{
	public class ChangeStoryQuestStateController : AbstractController
	{
		public static readonly string STORY_QUEST_ID_PARAM = "story_quest_id";
		public static readonly string STORY_QUEST_STATE_PARAM = "story_quest_state";
		public static readonly string STORY_QUEST_OBJECTIVES_PARAM = "story_quest_objectives";

		private UserModel _userModel;
		private SharedQuestDataModel _sharedQuestModel;
		private QuestModel _questModel;
		private NetworkService _networkService;
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
			_sharedQuestModel = GetModel<SharedQuestDataModel>();
			_questModel = GetDuplicate<QuestModel>(GetModel<ApplicationModel>().sceneId);
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			StoryQuest quest = _questModel.mainQuestActive;
			QuestSyncEnum synchronized = quest != null ? quest.synchronized : QuestSyncEnum.NONE;
			if (evt.id == QuestEvent.UPDATE_QUEST_STEP_STATUS)
			{
				_sharedQuestModel.storyQuestObjectives = GetEvent<QuestEvent>().mask;
			}
			else
			{
				_sharedQuestModel.storyQuestState = evt.id == QuestEvent.START_MAIN_QUEST ? QuestState.RUNNING : GetEvent<QuestEvent>().questState;
			}

			_userModel.storyQuestId = _sharedQuestModel.storyQuestId;
			_userModel.storyQuestState = (synchronized & QuestSyncEnum.STATE) != 0 ? (int)_sharedQuestModel.storyQuestState : (int)QuestState.WAITING;
			_userModel.storyQuestObjectives = (synchronized & QuestSyncEnum.OBJECTIVE) != 0 ? _sharedQuestModel.storyQuestObjectives : 0;

			_parameters[STORY_QUEST_ID_PARAM] = _userModel.storyQuestId.ToString();
			_parameters[STORY_QUEST_STATE_PARAM] = _userModel.storyQuestState.ToString();
			_parameters[STORY_QUEST_OBJECTIVES_PARAM] = _userModel.storyQuestObjectives.ToString();
			_networkService.SendRequest(NetworkRouteName.PLAYER_UPDATE, new object[] { _userModel.playerId }, _parameters);
		}
	}
}
