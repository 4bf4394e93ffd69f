/*
 * Runs the active main story quest on the current map. It spawns the quest-giver NPC from the
 * asset pool under a container, places an exclamation mark and a map marker, and shows a talk
 * button while the player is in the NPC's click zone. Talking runs a pre-scenario, an optional
 * validation popup, the quest scenario and, on success, a post-scenario. End or fail popups
 * follow, then an INIT_QUESTS event that loads the next quest. Each step binds the handler for the
 * next signal and unbinds its own. For quests flagged for interruption, an update-driven timer can
 * stop the scenario while the player is inside a zone.
 */
using System;
using System.Collections.Generic;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.AI.Controller;
using Avocadow.Type;
using UnityEngine;
using Ownion.Mediator;
using Ownion.Event;
using Prisaro.Model;
using Assets.Source.Type.Enum;
using Assets.Source.Asset;
using Prisaro.Event;
using Prisaro.Service;
using Assets.Source.Service;
using Assets.Source.View.Map;
using Signal.Core;
using UIManager;
using Prisaro.Type.Enum;
using Prisaro.View;
using OwnionLang.Model;
using QuestTool.Enum;
using QuestTool.Type;

namespace Prisaro.Mediator
{
	public class MainQuestMediator : AbstractMediator
	{
		public NPCLibrary npcLibrary;
		public GameObject exclaMarkTemplate;

		private ApplicationModel _applicationModel;
		private NavigationModel _navigationModel;
		private QuestModel _questModel;
		private LangModel _langModel;
		private SharedQuestDataModel _sharedQuestModel;
		private PlayerModel _playerModel;
		private ScenarioService _scenarioService;
		private UpdateService _updateService;
		private MapModel _mapModel;
		private UserModel _userModel;
		private StartingApplicationModel _startingApplicationModel;
		private AssetPoolService _assetPoolService;
		private LoadAssetService _loadAssetService;

		/// <summary>
		/// Set true only by InterruptionTimerStoppedHandler and reset by InitCurrentQuest;
		/// CloseFailQuestPopup reads it to choose between reporting a failure and loading the next
		/// quest.
		/// </summary>
		private bool _questInterupted;

		private AgentController _agentController;
		private Agent _agent;
		private TouchModule _touchModule;
		private StoryQuest _currentQuest;
		private Timer _interuptionTimer;
		/// <summary>
		/// After ValidateQuestHandler removes the marker it sets this to -1, which
		/// InitializeQuestContent reads as "no marker to remove".
		/// </summary>
		private int _markerId = MarkerIdProvider.GetNextMarkerId();
		private GameObject _currentMarker;
		private GameObject _exclaMark;
		private GameObject _npc;
		private string _npcPath;
		/// <summary>
		/// One navigation objective is reused for every quest; InitCurrentQuest rewrites its
		/// destination and related activity.
		/// </summary>
		private Objective _nextStoryQuestObjective;
		private GameObject _npcContainer;

		/// <summary>
		/// Quest last passed to ValidateQuestHandler; InitializeQuestContent compares against it so
		/// an autoStart quest is not started again when its content is re-initialized.
		/// </summary>
		private StoryQuest _lastQuest;

		private PrisaroSocialShareService _prisaroSocialShareService;

		/// <summary>
		/// Main quest ids validated during this mediator's lifetime; quests in this set are never
		/// auto-displayed again.
		/// </summary>
		private HashSet<int> _alreadyPlayedQuest = new HashSet<int>();

		public MainQuestMediator () : base()
		{ }

		/// <summary>
		/// Static, so it is shared by all instances. It is set when the talk flow opens
		/// automatically and reset only when a quest succeeds, so auto display happens at most once
		/// between successes.
		/// </summary>
		private static bool _autoStartDisplayed = false;

		override public void Initialize ()
		{
			_applicationModel = GetModel<ApplicationModel>();
			_navigationModel = GetModel<NavigationModel>();
			_sharedQuestModel = GetModel<SharedQuestDataModel>();
			_mapModel = GetModel<MapModel>();
			_langModel = WaitModel<LangModel>();
			_questModel = WaitDuplicate<QuestModel>(_applicationModel.sceneId);
			_playerModel = WaitModel<PlayerModel>();
			_userModel = WaitModel<UserModel>();
			_scenarioService = GetServiceById<ScenarioService>(ScenarioService.STORY_QUEST);
			_updateService = GetService<UpdateService>();
			_startingApplicationModel = WaitModel<StartingApplicationModel>();
			_assetPoolService = GetService<AssetPoolService>();
			_loadAssetService = GetService<LoadAssetService>();


			_nextStoryQuestObjective = new Objective(ObjectiveType.STORY_QUEST_DIRECTION);
			_nextStoryQuestObjective.mask = 4;
			// Gives the objective an initial destination at the origin; InitCurrentQuest later
			// moves it to the quest position.
			_nextStoryQuestObjective.destinations.Add(new Vector3());
			_prisaroSocialShareService = GetService<PrisaroSocialShareService>();

			// The objective is registered once here; ActiveMainQuest removes it when there is no
			// active main quest.
			Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.ADD_OBJECTIVE, _nextStoryQuestObjective));
		}


		override public void ModelsReady ()
		{
			Avocadow.Type.Body body = new Avocadow.Type.Body();
			Activation activation = new Activation();
			Engine engine = new Engine();

			body.boundingSphereRadius = 2;

			engine.angularSpeed = 1.5f;
			engine.deepSync = true;
			engine.syncDeltaPosition = 1;

			activation.frustumSize = 1f;

			// The NPC is parented at local zero under this container, so moving and rotating the
			// container places the NPC at the quest's pose.
			_npcContainer = new GameObject("NPC Container");
			_npcContainer.transform.parent = transform;

			_exclaMark = (GameObject)Instantiate(exclaMarkTemplate);
			_exclaMark.transform.SetParent(transform);

			// Called once before binding so the current quest is shown immediately; later changes
			// arrive through mainQuestActiveChanged.
			ActiveMainQuest(true);

			_questModel.mainQuestActiveChanged.Bind(ActiveMainQuest);
			_questModel.challengeActiveChanged.Bind(ChallengeActiveChangedHandler);
			_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
		}

		private void ChallengeActiveChangedHandler(bool challengeEnable)
		{
			// Ignored while there is no quest or the player is on a different map from the quest.
			if (_currentQuest == null || _mapModel.CurrentMapGraphNode().Content.id != _currentQuest.mapId)
			{
				return;
			}

			if (_currentQuest.state == QuestState.WAITING)
			{
				// A challenge hides the prompt for a waiting quest. When the challenge ends, the
				// handlers are rebound only if they are not already bound, which avoids double
				// callbacks.
				if (challengeEnable)
				{
					_exclaMark.SetActive(false);
					UnbindCurrentTouchModule();
				}
				else
				{
					_exclaMark.SetActive(true);

					if (_touchModule != null && !_touchModule.enterClickZone.HasCallback(EnterClickZoneHandler))
					{
						_touchModule.enterClickZone.Bind(EnterClickZoneHandler);
						_touchModule.exitClickZone.Bind(ExitClickZoneHandler);
						_touchModule.ForceClickAreaComputation();
					}
				}
			}
		}

		/// <summary>
		/// The bool argument is unused. The previous NPC is always released first. A null active
		/// quest means the story is finished, so the direction objective is swapped for an
		/// END_OF_STORY objective.
		/// </summary>
		private void ActiveMainQuest(bool a)
		{
			CleanLastNPC();

			if (_questModel.mainQuestActive != null)
			{
				InitCurrentQuest();
			}
			else
			{
				Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.REMOVE_OBJECTIVE, _nextStoryQuestObjective));
				Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.ADD_OBJECTIVE, new Objective(ObjectiveType.END_OF_STORY), false));
			}
		}

		private void CleanLastNPC()
		{
			if (_npc != null)
			{
				// Returns the NPC object to the pool under the path it was loaded with, then
				// removes its agent from the player's environment.
				_assetPoolService.DestroyAsset(_npcPath, _npc);
				_playerModel.environment.RemoveAgent(_agent);

				_agent = null;
				_npc = null;
			}
		}

		private void InitCurrentQuest()
		{
			_questInterupted = false;

			_currentQuest = _questModel.mainQuestActive;
			_nextStoryQuestObjective.relatedActivity = _currentQuest;
			_nextStoryQuestObjective.ChangeDestination((MapEnum)_currentQuest.mapId, _currentQuest.position);
			_nextStoryQuestObjective.changed.Execute(_nextStoryQuestObjective);
			_currentQuest.changed.Bind(CurrentStepChangedHandler);

			// When navigation has no objective, objectiveChanged is re-fired so listeners refresh
			// after the destination update above.
			if (_navigationModel.CurrentObjective().type == ObjectiveType.NONE)
			{
				_navigationModel.objectiveChanged.Execute(_navigationModel.CurrentObjective());
			}

			CreateNPC();
		}

		private void CreateNPC()
		{
			// The prefab path depends on both the quest giver's NPC id and its state, so one NPC
			// can have several variants.
			_npcPath = npcLibrary.GetNPCFromId(_currentQuest.questGiver.npc).GetPathFor(_currentQuest.questGiver.state);
			_npc = _assetPoolService.LoadGameObject(_npcPath);
			// The mark floats 4 units above the quest position.
			_exclaMark.transform.position = _currentQuest.position + (Vector3.up * 4);

			_npcContainer.transform.position = _currentQuest.position;
			_npcContainer.transform.rotation = _currentQuest.rotation;

			_npc.transform.localPosition = Vector3.zero;
			_npcContainer.SetActive(true);
			_exclaMark.SetActive(true);
			// worldPositionStays is false, so the local zero set above is kept relative to the
			// container.
			_npc.transform.SetParent(_npcContainer.transform, false);

			_agentController = _npc.GetComponent<AgentController>();
			// A pooled NPC may already have an agent. If that agent is not yet in an environment,
			// Start is called by hand before the handler. Otherwise the handler waits for
			// agentCreated.
			if (_agentController.agent != null)
			{
				if (_agentController.agent.environment == null)
				{
					_agentController.Start();
				}
				AgentCreatedHandler(_agentController.agent);
			}
			else
			{
				_agentController.agentCreated.Bind(AgentCreatedHandler);
			}
		}

		private void AgentCreatedHandler(Agent agent)
		{
			// Reached either directly from CreateNPC or through agentCreated, so the unbind is
			// guarded.
			if (_agentController.agentCreated.HasCallback(AgentCreatedHandler))
			{
				_agentController.agentCreated.Unbind(AgentCreatedHandler);
			}

			_agent = agent;
			_currentQuest.npc = _agent;

			_touchModule = _agent.GetModule<TouchModule>();

			// NPCs without their own touch module get a default one: 10 pixels to click, a
			// clickable distance of 20, and a 1.5×2×1.5 zone lifted one unit.
			if (_touchModule == null)
			{
				Contact touchComponent = new Contact();

				touchComponent.numPixelToClick = 10;
				touchComponent.clickableDistance = 20;
				touchComponent.scale = new Vector3(1.5f, 2, 1.5f);
				touchComponent.offset = Vector3.up;

				_touchModule = new TouchModule(touchComponent);

				_agent.AddModule(_touchModule);
			}

			_touchModule.enterClickZone.Bind(EnterClickZoneHandler);
			_touchModule.exitClickZone.Bind(ExitClickZoneHandler);

			_touchModule.ForceClickAreaComputation();

			_playerModel.agent.GetModule<ActivationModule>().Update(_playerModel.environment);

			InitializeQuestContent();
		}

		/// <summary>
		/// A RUNNING quest (already validated) skips the talk step and restarts its scenario. For
		/// other states, a SUCCESS quest is sent to the end flow first. A quest on another map only
		/// hides the NPC and mark. Otherwise the old marker is replaced, and autoStart quests start
		/// at once.
		/// </summary>
		private void InitializeQuestContent()
		{
			if (_currentQuest.state == QuestState.RUNNING)
			{
				UnbindCurrentTouchModule();
				ValidateQuestHandler(0);
				Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.RESTORE_OBJECTIVE));
			}
			else
			{
				if (_currentQuest.state == QuestState.SUCCESS)
				{
					EndMainQuestHandler(_currentQuest.state);
				}
				Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.RESTORE_OBJECTIVE));

				if (_currentQuest.mapId != _mapModel.sceneId)
				{
					_npcContainer.SetActive(false);
					_exclaMark.SetActive(false);
					return;
				}
				else
				{
					if (_markerId != -1)
					{
						Dispatcher.Dispatch(new MapEvent(MapEvent.REMOVE_MARKER, _markerId, true));
						_assetPoolService.DestroyAsset(_currentQuest.marker, _currentMarker);
					}
				}

				// The _lastQuest check stops an autoStart quest that was just validated from
				// starting again when this runs a second time.
				if (_currentQuest.autoStart && _lastQuest != _currentQuest)
				{
					UnbindCurrentTouchModule();
					ValidateQuestHandler(0);
					return;
				}

				_markerId = MarkerIdProvider.GetNextMarkerId();
				_currentMarker = _assetPoolService.LoadGameObject(_currentQuest.marker);

				Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, _markerId, _currentQuest, IconViewEnum.STORY, _currentMarker, _currentQuest.position));

				// Auto display needs every condition here. The quest must ask for it, the app must
				// be IN_GAME, nothing may have been auto-displayed yet, the quest must be WAITING,
				// and it must not have been played in this session.
				if (_currentQuest.autoDisplay && _applicationModel.applicationState == ApplicationState.IN_GAME && !_autoStartDisplayed && _currentQuest.state == QuestState.WAITING && !_alreadyPlayedQuest.Contains(_currentQuest.mainQuestId))
				{
					_autoStartDisplayed = true;
					TalkButtonClickHandler();
				}
			}
		}

		/// <summary>
		/// Always hides the talk button but unbinds only when bound, so it can be called
		/// repeatedly.
		/// </summary>
		private void UnbindCurrentTouchModule()
		{
			UniqueButtonManager.instance.HideUniqueButton((uint)UniqueButtonId.TALK);

			if (_touchModule != null && _touchModule.enterClickZone.HasCallback(EnterClickZoneHandler))
			{
				_touchModule.enterClickZone.Unbind(EnterClickZoneHandler);
				_touchModule.exitClickZone.Unbind(ExitClickZoneHandler);
			}
		}

		private void CurrentStepChangedHandler(int stepCompleted)
		{
			Dispatcher.Dispatch(new QuestEvent(QuestEvent.UPDATE_QUEST_STEP_STATUS, _currentQuest, stepCompleted));
		}

		private void ApplicationStateChangedHandler(Model.ApplicationState appState)
		{
			// Covers quests that became ready before the app reached IN_GAME. After firing, the
			// handler unbinds itself, so the click-area refresh below no longer runs on later
			// state changes.
			if (_currentQuest != null && appState == ApplicationState.IN_GAME && _currentQuest.autoDisplay && !_autoStartDisplayed  && _currentQuest.mapId == _mapModel.sceneId && _currentQuest.state == QuestState.WAITING)
			{
				_autoStartDisplayed = true;
				Dispatcher.Dispatch(new MVCEvent(CameraEvent.RESET));
				TalkButtonClickHandler();
				_applicationModel.applicationStateChanged.Unbind(ApplicationStateChangedHandler);
			}

			if (_touchModule != null && appState == ApplicationState.IN_GAME)
			{
				_touchModule.ForceClickAreaComputation();
			}
		}

		private void EnterClickZoneHandler(TouchModule touchModule)
		{
			UnityEngine.UI.Button talkButton = UniqueButtonManager.instance.ShowUniqueButton((uint)UniqueButtonId.TALK);

			// The talk button is shared through UniqueButtonManager, so old listeners are cleared
			// to leave exactly one click handler.
			talkButton.onClick.RemoveAllListeners();
			talkButton.onClick.AddListener(TalkButtonClickHandler);
		}

		private void ExitClickZoneHandler(TouchModule touchModule)
		{
			UniqueButtonManager.instance.HideUniqueButton((uint)UniqueButtonId.TALK);
		}

		private void TalkButtonClickHandler()
		{
			TouchClickHandler(_agent);
		}

        /// <summary>
        /// The agent argument is unused. If the current horse meets the requirements, the player is
        /// frozen and the pre-scenario plays, and its end leads to ShowValidationPopup. Otherwise
        /// the popup opens directly and offers training.
        /// </summary>
        private void TouchClickHandler(Agent a)
		{		
			_currentQuest.state = QuestState.PRE_RUNNING;
			_exclaMark.SetActive(false);
			UniqueButtonManager.instance.HideUniqueButton((uint)UniqueButtonId.TALK);
			UnbindCurrentTouchModule();

			if (_currentQuest.requirements.IsHorseFitRequirements(_playerModel.currentHorse))
			{
				Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, true));
				_scenarioService.terminate.Bind(PreScenarioEndsHandler);
				_scenarioService.StartScenario(_currentQuest.preScenario, _currentQuest, gameObject);
			} else {
				ShowValidationPopup();
			}
		}

		public void PreScenarioEndsHandler(bool a)
		{
			_scenarioService.terminate.Unbind(PreScenarioEndsHandler);
			Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));

			ShowValidationPopup();
		}

		private void ShowValidationPopup()
		{
			// popups is a bit mask. Without the BEFORE bit, the quest is validated with no popup.
			if ((_currentQuest.popups & (uint)QuestPopupsState.BEFORE) > 0)
			{
				AbstractPopupView popup = null;
				Dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE_FULL));
				popup = PopupManager.instance.PushView((uint)PopupState.STORY_QUEST);

				StoryQuestPopup questPopup = popup as StoryQuestPopup;
				questPopup.FillChallengePopup(_currentQuest, _playerModel.currentHorse, _langModel, _userModel, _loadAssetService);

				popup.hideSignal.Bind(PopupHideHandler);
				popup.cancelSignal.Bind(CancelQuestHandler);
				popup.validateSignal.Bind(ValidateQuestHandler);
				
				if (!_currentQuest.requirements.IsHorseFitRequirements(_playerModel.currentHorse))
				{
					questPopup.trainSignal.Bind(ValidateTrainingHandler);
				}

				// If validation is possible, cancel is disabled for mandatory quests. If
				// validation is blocked, cancel is always enabled so the popup can be left.
				if (popup.validationButton.interactable)
				{
					popup.cancelButton.interactable = !_currentQuest.mandatoryQuest;
				}
				else
				{
					popup.cancelButton.interactable = true;
				}
			}
			else
			{
				ValidateQuestHandler(0);
			}
		}

		private void PopupHideHandler(int popupId)
		{
			AbstractPopupView popup = PopupManager.instance.GetView(popupId);

			// Only a close that did not come from a button restores the mark and the click zone.
			// SkipNextFrame keeps the same touch from reopening the prompt at once.
			if (popup.lastCloseSource != CloseSourceEnum.Button)
			{
				_exclaMark.SetActive(true);

				_touchModule.enterClickZone.Bind(EnterClickZoneHandler);
				_touchModule.exitClickZone.Bind(ExitClickZoneHandler);
				_touchModule.ForceClickAreaComputation();
				_touchModule.SkipNextFrame();
			}
		}

		/// <summary>
		/// Returns the quest to WAITING so it can be talked to again.
		/// </summary>
		private void CancelQuestHandler(int a)
		{
			PopupManager.instance.PopView();

			_currentQuest.state = QuestState.WAITING;
		}

		private void ValidateQuestHandler(int a)
		{
			// Recorded first, so a re-initialization during the scenario will not auto-start the
			// quest again.
			_lastQuest = _currentQuest;
			PopupManager.instance.PopView();

			_scenarioService.terminate.Bind(QuestScenarioEndsHandler);
			_scenarioService.cancel.Bind(ScenarioCancelHandler);

			Dispatcher.Dispatch(new QuestEvent(QuestEvent.START_MAIN_QUEST));
			Dispatcher.Dispatch(new LocationEvent(LocationEvent.SAVE_PLAYER_LOCATION, _playerModel.position, _playerModel.rotation, _mapModel.sceneId));

			_exclaMark.SetActive(false);
			_scenarioService.StartScenario(_currentQuest.scenario, _currentQuest, gameObject);

			if (_npc != null && _mapModel.sceneId != _currentQuest.mapId)
			{
				_npc.SetActive(false);
			}
			
			Dispatcher.Dispatch(new MapEvent(MapEvent.REMOVE_MARKER, _markerId, true));

			_assetPoolService.DestroyAsset(_currentQuest.marker, _currentMarker);
			// -1 marks that no marker exists until InitializeQuestContent creates one.
			_markerId = -1;

			if (_currentQuest.interruption)
			{
				// The timer is only created here; CheckInteruptionHandler starts it on each update
				// once the player is in the zone.
				_interuptionTimer = new Timer(_currentQuest.interruptionTime, false, _playerModel.environment);
				_updateService.updated.Bind(CheckInteruptionHandler);
			}

			if (!_alreadyPlayedQuest.Contains(_currentQuest.mainQuestId))
			{
				_alreadyPlayedQuest.Add(_currentQuest.mainQuestId);
			}
		}

		/// <summary>
		/// Training cancels the quest back to WAITING, then sends the current horse to the paddock
		/// and switches to the trainer choice state.
		/// </summary>
		private void ValidateTrainingHandler(int a)
		{
			CancelQuestHandler(a);
			Dispatcher.Dispatch(new MVCEvent<uint>(PlayerEvent.SWITCH_PADDOCK_HORSE, _playerModel.currentHorse.id));
			Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.TRAINER_CHOICE));
		}

		/// <summary>
		/// Both scenario endings unfreeze the player and hand the quest's own current state to
		/// EndMainQuestHandler.
		/// </summary>
		private void QuestScenarioEndsHandler(bool a)
		{
			Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));
			EndMainQuestHandler(_currentQuest.state);
		}

		private void ScenarioCancelHandler(bool a)
		{
			Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));
			EndMainQuestHandler(_currentQuest.state);
		}

		private void CheckInteruptionHandler(float a)
		{
			// Compares squared distances, which avoids a square root. With radius 5 the limit is
			// 25: an offset of (3,4,0) gives exactly 25, which is not below it, so the player
			// counts as outside.
			float interuptionSqrDist = (_currentQuest.interruptionZone - _playerModel.position).sqrMagnitude;

			if (interuptionSqrDist < _currentQuest.interruptionZoneRadius * _currentQuest.interruptionZoneRadius)
			{
				if (!_interuptionTimer.isRunning && !_interuptionTimer.stopped.HasCallback(InterruptionTimerStoppedHandler))
				{
					_interuptionTimer.stopped.Bind(InterruptionTimerStoppedHandler);
					_interuptionTimer.Start();
				}
			}
			else
			{
				if (_interuptionTimer.isRunning)
				{
					// The stopped signal is disposed before Stop, so leaving the zone does not
					// count as an interruption.
					_interuptionTimer.stopped.Dispose();
					_interuptionTimer.Stop();
				}
			}
		}

		private void InterruptionTimerStoppedHandler(Timer t)
		{
			_questInterupted = true;

			// The normal end handler is removed before the scenario is forced to SUCCESS;
			// _questInterupted then steers CloseFailQuestPopup.
			_scenarioService.terminate.Unbind(QuestScenarioEndsHandler);
			_scenarioService.StopCurrentScenario(QuestState.SUCCESS);

			t.stopped.Dispose();
		}

		/// <summary>
		/// Both scenario handlers are always unbound. SUCCESS and FAILURE tear down interruption
		/// tracking and brake the player. Success plays the post-scenario and failure terminates at
		/// once. CANCEL only stops interruption tracking before terminating. Any other state does
		/// nothing further.
		/// </summary>
		private void EndMainQuestHandler(QuestState state)
		{
			if (_scenarioService.terminate.HasCallback(QuestScenarioEndsHandler))
			{
				_scenarioService.terminate.Unbind(QuestScenarioEndsHandler);
			}

			if (_scenarioService.cancel.HasCallback(ScenarioCancelHandler))
			{
				_scenarioService.cancel.Unbind(ScenarioCancelHandler);
			}

			if (state == QuestState.SUCCESS || state == QuestState.FAILURE)
			{
				if (_currentQuest.interruption && _updateService.updated.HasCallback(CheckInteruptionHandler))
				{
					if (_interuptionTimer != null)
					{
						_interuptionTimer.Dispose();
						_interuptionTimer.Stop();
					}

					_updateService.updated.Unbind(CheckInteruptionHandler);
				}

				Dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE_FULL));

				if (state == QuestState.SUCCESS)
				{
					_autoStartDisplayed = false;

					Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, true));
					_scenarioService.terminate.Bind(PostScenarioEndsHandler);
					_scenarioService.StartScenario(_currentQuest.postScenario, _currentQuest, gameObject);
				}
				else
				{
					TerminateStoryQuest(state);
				}
			}
			else if (state == QuestState.CANCEL)
			{
				if (_updateService.updated.HasCallback(CheckInteruptionHandler))
				{
					_updateService.updated.Unbind(CheckInteruptionHandler);
				}

				TerminateStoryQuest(state);
			}
		}

		private void PostScenarioEndsHandler(bool a)
		{
			_scenarioService.terminate.Unbind(PostScenarioEndsHandler);

			Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));

			// Quests with interruption skip TerminateStoryQuest, and so skip its end popup and
			// rewards. They only report their state and load the next quest.
			if (!_currentQuest.interruption)
			{
				TerminateStoryQuest(_currentQuest.state);
			}
			else
			{
				Dispatcher.Dispatch(new QuestEvent(QuestEvent.CHANGE_STORY_QUEST_STATE, _currentQuest.state));
				CloseEndQuestView(0);
			}
		}

		private void TerminateStoryQuest(QuestState state)
		{
			Dispatcher.Dispatch(new QuestEvent(QuestEvent.CHANGE_STORY_QUEST_STATE, state));

			// Success shows the end popup when the END bit is set, and EndMainQuest runs on both
			// branches. Failure uses the FAIL bit. Cancel goes straight to the fail cleanup.
			if (state == QuestState.SUCCESS)
			{
				if ((_currentQuest.popups & (uint)QuestPopupsState.END) > 0)
				{
					AbstractPopupView popup = PopupManager.instance.PushView((uint)PopupState.STORY_QUEST_END);
					StoryQuestPopup questPopup = popup as StoryQuestPopup;

					Dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE_FULL));
					questPopup.FillChallengePopup(_currentQuest, _playerModel.currentHorse, _langModel, _userModel, _loadAssetService);

					popup.validateSignal.Bind(CloseEndQuestView);
					popup.cancelSignal.Bind(CloseEndQuestView);
					popup.shareSignal.Bind(ShareSucceed);

					EndMainQuest();
				}
				else
				{
					EndMainQuest();
					CloseEndQuestView(0);
				}
			}
			else if (state == QuestState.FAILURE)
			{
				if ((_currentQuest.popups & (uint)QuestPopupsState.FAIL) > 0)
				{
					AbstractPopupView popup = PopupManager.instance.PushView((uint)PopupState.STORY_QUEST_FAIL);
					StoryQuestPopup questPopup = popup as StoryQuestPopup;

					Dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE_FULL));
					questPopup.FillChallengePopup(_currentQuest, _playerModel.currentHorse, _langModel, _userModel, _loadAssetService);

					popup.validateSignal.Bind(CloseFailQuestPopup);
					popup.cancelSignal.Bind(CloseFailQuestPopup);
				}
				else
				{
   					CloseFailQuestPopup(0);
				}
			}
			else if (state == QuestState.CANCEL)
			{
				CloseFailQuestPopup(0);
			}
		}

		private void EndMainQuest()
		{
			// When the stored PENDING_END_QUEST id equals this quest's id, both END_MAIN_QUEST and
			// the rewards are skipped.
			int pendingSummary = MSDKGamePreferences.GetInt(MSDKGamePreferences.PENDING_END_QUEST, 1000);
			if (_currentQuest.mainQuestId != pendingSummary)
			{
				Dispatcher.Dispatch(new QuestEvent(QuestEvent.END_MAIN_QUEST));
				GiveRewards();
			}
		}

		private void GiveRewards()
		{
			// Only the first entry of each currency reward list is granted, so both lists need at
			// least one element.
			Dispatcher.Dispatch(new CurrencyEvent(CurrencyEvent.CHANGE, _questModel.mainQuestActive.softCurrencyRewards[0], _questModel.mainQuestActive.hardCurrencyRewards[0], SourceType.QUEST, _questModel.mainQuestActive.uid));

			List<uint> itemsToGive = new List<uint>();
			for (int i = 0; i < _questModel.mainQuestActive.itemsIdRewards.Count; ++i)
			{
				// Negative ids are skipped. Item rewards {5, -1, 12} give items 5 and 12, and no
				// item event is sent when none remain.
				if (_questModel.mainQuestActive.itemsIdRewards[i] >= 0)
				{
					itemsToGive.Add((uint)_questModel.mainQuestActive.itemsIdRewards[i]);
				}
			}

			if (itemsToGive.Count > 0)
			{
				Dispatcher.Dispatch(new PlayerItemEvent(InventoryEvent.ADD_ITEM, itemsToGive, SourceType.QUEST, _questModel.mainQuestActive.mainQuestId));
			}
		}

		private void CloseFailQuestPopup(int a)
		{
			PopupManager.instance.PopView();
			_scenarioService.Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.REMOVE_OBJECTIVE, _currentQuest.objective));

			// A non-interrupted quest reports a failure. An interrupted one advances the shared
			// story quest counters and re-initializes quests with the same mainQuestId.
			if (!_currentQuest.interruption || (_currentQuest.interruption && !_questInterupted))
			{
				Dispatcher.Dispatch(new QuestEvent(QuestEvent.FAIL_MAIN_QUEST));
			}
			else
			{
				_sharedQuestModel.storyQuestId++;
				_sharedQuestModel.storyQuestState = QuestState.WAITING;
				_sharedQuestModel.storyQuestObjectives = 0;

				Dispatcher.Dispatch(new QuestEvent(QuestEvent.INIT_QUESTS, (MapEnum)_mapModel.sceneId, _currentQuest.mainQuestId));
			}
		}

		private void CloseEndQuestView(int a)
		{
			PopupManager.instance.PopView();

			_sharedQuestModel.storyQuestId++;
			_sharedQuestModel.storyQuestState = QuestState.WAITING;
			_sharedQuestModel.storyQuestObjectives = 0;
			_scenarioService.Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.REMOVE_OBJECTIVE, _currentQuest.objective));

			// Loads the following quest: after quest 7, INIT_QUESTS asks for 8.
			Dispatcher.Dispatch(new QuestEvent(QuestEvent.INIT_QUESTS, (MapEnum)_mapModel.sceneId, _currentQuest.mainQuestId + 1));
		}

		private void ShareSucceed(int a)
		{
			_prisaroSocialShareService.ShareMainQuestSucceed();
		}
	}
}
