#region "Imports"
using System;
using Assets.Source.Controller.Quest.Contextual;
using Assets.Source.Service;
using Assets.Source.Type.Enum;
using Ownion.Context;
using Ownion.EventDispatcher;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
#endregion

namespace Prisaro.Context.Extension
{
	public class QuestExtension : AbstractContextExtension
	{
		private int _startQuestId;
		private MapEnum _sceneId;

		#region "Public methods"
		public QuestExtension (int startQuestId, MapEnum sceneId) : base()
		{
			_startQuestId = startQuestId;
			_sceneId = sceneId;
		}

		public override void BindExtensionModels ()
		{
			foreach (MapEnum map in System.Enum.GetValues(typeof(MapEnum)))
			{
				this.BindDuplicate<QuestModel>( (int)map );
				this.BindDuplicate<ActivityModel>( (int)map );
			}
			this.BindModel<NavigationModel>();
			this.BindModel<SharedQuestDataModel>();
		}

		public override void BindExtensionControllers ()
		{
			this.BindController<ChangeChallengeController>( QuestEvent.CHANGE_CHALLENGE );
			this.BindController<ChangeStampQuestController>( QuestEvent.CHANGE_STAMP_QUEST );
			this.BindController<StartChallengeController>( QuestEvent.START_CHALLENGE );
			this.BindController<TerminateChallengeController>( QuestEvent.TERMINATE_CHALLENGE );
			this.BindController<CancelChallengeController>( QuestEvent.CANCEL_CHALLENGE );
			this.BindController<SkipCookingTimeController>( QuestEvent.SKIP_COOKING_TIME );
			this.BindController<EndContextualQuestController>( QuestEvent.END_CONTEXTUAL_QUEST );
			this.BindController<InitChallengesController>( QuestEvent.INIT_CHALLENGE );
			this.BindController<InitializeScenariesController>( QuestEvent.INIT_CHALLENGE );
			this.BindController<InitChallengesController>( QuestEvent.PARSE_QUEST_DATA );
			this.BindController<InitializeScenariesController>( QuestEvent.PARSE_QUEST_DATA );
			this.BindController<SynchronizeQuestDataController>( QuestEvent.SYNCHRONIZE_QUEST_DATA );
			this.BindController<InitializeStampGatesController>( QuestEvent.INIT_STAMP_GATES );
			this.BindController<InitializeContextualQuestController>( QuestEvent.INIT_QUESTS );
			this.BindController<InitializeCutSceneController>( QuestEvent.INIT_QUESTS );
			this.BindController<InitializeStoryQuestController>( QuestEvent.INIT_QUESTS );
			this.BindController<InitializeStampQuestController>( QuestEvent.INIT_QUESTS );
			this.BindController<StartStampQuestController>( QuestEvent.START_STAMP_QUEST );
			this.BindController<CutSceneController>( MapEvent.PLAY_CUTSCENE );
			this.BindController<CutSceneController>( MapEvent.FREE_CUTSCENE_CAMERA );
			this.BindController<ChangeStoryQuestStateController>( QuestEvent.UPDATE_QUEST_STEP_STATUS );
			this.BindController<ChangeStoryQuestStateController>( QuestEvent.START_MAIN_QUEST );
			this.BindController<ChangeStoryQuestStateController>( QuestEvent.CHANGE_STORY_QUEST_STATE );
			this.BindController<EndStoryQuestController>( QuestEvent.END_MAIN_QUEST );
			this.BindController<FailStoryQuestController>( QuestEvent.FAIL_MAIN_QUEST );

			this.BindController<SetVisibleActivityController>( ActivityEvent.SET_VISIBLE_ACTIVITY );
			this.BindController<ActivityDoneController>( ActivityEvent.ACTIVITY_DONE );
			this.BindController<CancelActivitiesController>( ActivityEvent.CANCEL_ACTIVITIES );

			this.BindController<SetDestinationController>( TeleportEvent.SET_DESTINATION );
			this.BindController<ObjectiveController>( NavigationEvent.ADD_OBJECTIVE );
			this.BindController<ObjectiveController>( NavigationEvent.REMOVE_OBJECTIVE );
		}

		public override void BindExtensionServices ()
		{
			this.RegisterService( new ScenarioService(), ScenarioService.STORY_QUEST );
			this.RegisterService( new ScenarioService(), ScenarioService.CHALLENGE );
			this.RegisterService( new ScenarioService(), ScenarioService.PS_QUEST );
			this.RegisterService( new ScenarioService(), ScenarioService.CONTEXTUAL );
			this.RegisterService( new ScenarioService(), ScenarioService.RANDOM_EVENTS );
			this.RegisterService( new NavigationService() );
		}

		public override void DispatchStartEvents (Dispatcher dispatcher)
		{
			dispatcher.Dispatch( new QuestEvent(QuestEvent.INIT_CHALLENGE, _sceneId) );
			dispatcher.Dispatch( new QuestEvent(QuestEvent.INIT_QUESTS, _sceneId, _startQuestId) );
			dispatcher.Dispatch( new QuestEvent(QuestEvent.INIT_STAMP_GATES, _sceneId) );
		}
		#endregion
	}
}
