/*
 * Spawns a quest-giver NPC with two floating marks for a personality stamp quest and runs the
 * quest's popup and scenario flow when the player taps it. Initialize gathers services and models
 * and follows current-horse changes; ModelsReady spawns the NPC and marks, then waits for the
 * NPC's agent to add touch handling and the map marker. A tap plays a pre-scenario, then a start
 * popup that leads to buying, starting or cancelling; starting runs the quest scenario plus a
 * per-update check that the player stays in the zone. The success, failure, scenario-cancel and
 * leave paths all reach RestoreData, which resets the NPC and quest, and Destroy unbinds whatever
 * is still bound.
 */
using UnityEngine;
using System;
using System.Text;
using Ownion.Mediator;
using Ownion.Property;
using Ownion.Event;
using Avocadow.AI.Controller;
using Avocadow.AI.Core.Msa;
using Avocadow.Type;
using Avocadow.AI.Core.Msa.Animation.Type;
using Avocadow.AI.Core.Msa.Module;
using Prisaro.Type.Enum;
using Prisaro.Service;
using Prisaro.Model;
using Prisaro.Event;
using Prisaro.Type;
using UIManager;
using QuestTool.Quest.PersonalityStamp;
using Prisaro.View;
using OwnionLang.Model;
using Prisaro.Asset;
using Assets.Source.Service;
using Assets.Source.Asset;
using Assets.Source.Properties;
using Assets.Source.View.Map;
using AvocadowCore.AI.Core.Msa.Module.Animation;
using Assets.Source.Type.Enum.Quest;

namespace Prisaro.Mediator
{
	public class PersonalityStampQuestMediator : AbstractMediator
	{
		#region Services
		/// <summary>
		/// Instantiated in ModelsReady: the exclamation mark shows while the current horse lacks
		/// the quest's stamp, the dialog mark while it already has it.
		/// </summary>
		public GameObject exclaMarkTemplate;
		public GameObject dialogMarkTemplate;
		
		[SerializeField]
		private ActivityTranslations _activityTranslations;
		public ActivityTranslations activityTranslations {
			get {
				return _activityTranslations;
			}
			set {
				_activityTranslations = value;
			}
		}
		
		[SerializeField]
		private BuyingConfirmationTranslations _buyingConfirmationTranslations;
		public BuyingConfirmationTranslations buyingConfirmationTranslations {
			get {
				return _buyingConfirmationTranslations;
			}
			set {
				_buyingConfirmationTranslations = value;
			}
		}
		
		[Space]
		public NPCLibrary npcLibrary;
		public QuestSpriteLibrary questSpriteLibrary;
		
		private AssetPoolService _assetPoolService;
		private PrisaroSocialShareService _prisaroSocialShareService;
		private ScenarioService _scenarioService;
		private UpdateService _updateService;
		#endregion
		#region Models
		private ActivityModel _activityModel;
		private ApplicationModel _applicationModel;
		private CurrencyModel _currencyModel;
		private HorsesModel _horsesModel;
		private LangModel _langModel;
		private MapModel _mapModel;
		private NavigationModel _navigationModel;
		private PlayerModel _playerModel;
		private QuestModel _questModel;
		private UIModel _uiModel;
		#endregion
		#region Properties
		private PersonalityStampQuest _stampQuest;
		public PersonalityStampQuest stampQuest {
			get {
				return _stampQuest;
			}
			set {
				_stampQuest = value;
			}
		}
		#endregion
		#region Private Fields
		private int _markerId;
		private GameObject _npc;
		private GameObject _exclaMark;
		private GameObject _dialogMark;
		private AgentController _agentController;
		private Agent _agent;
		private Horse _currentHorse;
		private TouchModule _touchModule;
		/// <summary>
		/// Square of the quest's zone size, compared against a squared horizontal distance in
		/// UpdateServiceHandler so no square root is needed.
		/// </summary>
		private float _sqrZoneSize;
		private StateMachineWatcher _watcher;
		/// <summary>
		/// True from a tap until CancelQuestHandler; lets ApplicationStateChangedHandler tell
		/// whether the open start popup was opened by this mediator.
		/// </summary>
		private bool _touchClickHandler;
		#endregion
		#region Mediator Initialization
		override public void Initialize ()
		{
			_assetPoolService = GetService<AssetPoolService>();
			_prisaroSocialShareService = GetService<PrisaroSocialShareService>();
			// Fetched by id; its isStarted flag stops the marks from being refreshed while a
			// scenario is running.
			_scenarioService = GetServiceById<ScenarioService>(ScenarioService.PS_QUEST);
			_updateService = GetService<UpdateService>();
			
			_applicationModel = GetModel<ApplicationModel>();
			_currencyModel = GetModel<CurrencyModel>();
			_horsesModel = WaitModel<HorsesModel>();
			_langModel = WaitModel<LangModel>();
			_mapModel = WaitModel<MapModel>();
			_navigationModel = WaitModel<NavigationModel>();
			_playerModel = WaitModel<PlayerModel>();
			_uiModel = GetModel<UIModel>();

			// Both models are fetched by the application's scene id rather than as a single shared
			// instance.
			_activityModel = WaitDuplicate<ActivityModel>(_applicationModel.sceneId);
			_questModel = WaitDuplicate<QuestModel>(_applicationModel.sceneId);
			
			// Both models feed the same handler; a double notification for one horse is harmless
			// because the handler unbinds the stamp listener from the stored horse before binding
			// it on the new one.
			_horsesModel.currentHorseChanged.Bind(CurrentHorseChangedHandler);
			_playerModel.currentHorseChanged.Bind(CurrentHorseChangedHandler);
		}
		
		override public void ModelsReady()
		{
			// For example, a zone size of 10 gives 100.
			_sqrZoneSize = _stampQuest.zoneSize * _stampQuest.zoneSize;
			_npc = Instantiate(npcLibrary.GetNPCFromId(_stampQuest.questGiver.npc).GetGameObjectFor(_stampQuest.questGiver.state));
			_exclaMark = Instantiate(exclaMarkTemplate);
			_dialogMark = Instantiate(dialogMarkTemplate);
			_markerId = MarkerIdProvider.GetNextMarkerId();
			
			_npc.transform.position = _stampQuest.position;
			_npc.transform.rotation = _stampQuest.rotation;			
			// The marks float 4 units above the spawn point for a mounted quest giver and 2.5
			// units otherwise.
			_exclaMark.transform.position = _stampQuest.position + Vector3.up * (_stampQuest.questGiver.state == Assets.Source.Type.Enum.Quest.NPCStateEnum.ON_HORSE ? 4f : 2.5f);
			_dialogMark.transform.position = _stampQuest.position + Vector3.up * (_stampQuest.questGiver.state == Assets.Source.Type.Enum.Quest.NPCStateEnum.ON_HORSE ? 4f : 2.5f);
			
			// Parenting to the mediator's transform means Unity destroys the NPC and marks
			// together with this object.
			_npc.transform.SetParent(transform);
			_exclaMark.transform.SetParent(transform);
			_dialogMark.transform.SetParent(transform);

			// A horse chosen before the bindings in Initialize raised no event, so it is applied
			// here; with no horse, the visibility check hides both marks.
			if(_horsesModel.GetCurrentHorse() != null) CurrentHorseChangedHandler(_horsesModel.GetCurrentHorse());
			CheckPSQuestQuestionMarkVisibility();
			
			_agentController = _npc.GetComponent<AgentController>();
			// The agent may not exist yet when the NPC is instantiated, so either wait for its
			// creation or handle it now.
			if(_agentController.agent == null)
			{
				_agentController.agentCreated.Bind(AgentCreatedHandler);
			}
			else
			{
				AgentCreatedHandler(_agentController.agent);
			}
			
			_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
		}
		
		private void AgentCreatedHandler(Agent agent)
		{
			_agent = agent;

			// Only adds a touch module when the NPC has none, with a tall contact box (1×3×1
			// scale) clickable within 20 units.
			if(_agent.GetModule<TouchModule>() == null)
			{
				Contact contact = new Contact();
				contact.scale = new Vector3(1f, 3f, 1f);
				contact.clickableDistance = 20f;
				contact.numPixelToClick = 4;
				_agent.AddModule<TouchModule>(new TouchModule(contact));
			}
			
			_touchModule = _agent.GetModule<TouchModule>();
			_touchModule.enterClickZone.Bind(EnterClickZoneHandler);
			_touchModule.exitClickZone.Bind(ExitClickZoneHandler);

			_questModel.challengeActiveChanged.Bind(ChallengeStatusChangedHandler);
			
			// If this quest's activity id (uid plus the stamp offset) is already visible, the map
			// marker is created at once; otherwise it waits for the NPC's activation to resume.
			if(_activityModel.visibleActivity.Contains(_stampQuest.uid + ActivityVisibilityOffsetEnum.PERSONNALITY_STAMP))
			{
				Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, _markerId, _stampQuest, IconViewEnum.TRAINER, _assetPoolService.LoadGameObject(_stampQuest.marker), _stampQuest.position));
			}
			else
			{
				_agent.GetModule<ActivationModule>().resumed.Bind(ActivationResumedHandler);
			}
			// Stored on the quest so RestoreData can reset the agent's pose and locomotion later.
			_stampQuest.npc = _agent;
		}
		
		/// <summary>
		/// While a challenge is active the click-zone handlers are unbound so no tap button
		/// appears; the HasCallback checks keep each handler bound at most once.
		/// </summary>
		private void ChallengeStatusChangedHandler(bool challengeEnable)
		{
			CheckPSQuestQuestionMarkVisibility();
			if(challengeEnable)
			{
				if(_touchModule.enterClickZone.HasCallback(EnterClickZoneHandler))
				{
					_touchModule.enterClickZone.Unbind(EnterClickZoneHandler);
					_touchModule.exitClickZone.Unbind(ExitClickZoneHandler);
				}
			}
			else
			{
				if(!_touchModule.enterClickZone.HasCallback(EnterClickZoneHandler))
				{
					_touchModule.enterClickZone.Bind(EnterClickZoneHandler);
					_touchModule.exitClickZone.Bind(ExitClickZoneHandler);
				}
			}
		}

		private void CurrentHorseChangedHandler(Horse horse)
		{
			if(_currentHorse != null)
			{
				_currentHorse.stampMaskChanged.Unbind(HorseStampMaskChangedHandler);
			}
			_currentHorse = horse;
			CheckPSQuestQuestionMarkVisibility();
			// Re-subscribing to the new horse's stamp mask keeps the marks in sync when stamps are
			// added or removed.
			_currentHorse.stampMaskChanged.Bind(HorseStampMaskChangedHandler);
		}

		private void HorseStampMaskChangedHandler(int mask)
		{
			CheckPSQuestQuestionMarkVisibility();
		}

		/// <summary>
		/// Resulting marks: no horse or an active challenge hides both; otherwise the dialog mark
		/// shows if the horse already has the stamp and the exclamation mark if it does not.
		/// Nothing changes while a scenario is started.
		/// </summary>
		private void CheckPSQuestQuestionMarkVisibility()
		{
			if(_scenarioService.isStarted) return;
			
			if(_currentHorse != null)
			{
				bool dialogMarkState = _currentHorse.HasPersonalityStamp((int)_stampQuest.stamp);
				bool dialogMarkEnable = _questModel.challengeActive != null;
				if(_exclaMark != null)
				{
					_dialogMark.SetActive(dialogMarkState && !dialogMarkEnable);
					_exclaMark.SetActive(!dialogMarkState && !dialogMarkEnable);
				}
			}
			else
			{
				_dialogMark.gameObject.SetActive(false);
				_exclaMark.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// Unbinds itself, so the marker and the visible-activity record are created only on the
		/// first resume.
		/// </summary>
		private void ActivationResumedHandler(ActivationModule activation)
		{
			activation.resumed.Unbind(ActivationResumedHandler);
			Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, _markerId, _stampQuest, IconViewEnum.TRAINER, _assetPoolService.LoadGameObject(_stampQuest.marker), _stampQuest.position));
			Dispatcher.Dispatch(new ActivityEvent(ActivityEvent.SET_VISIBLE_ACTIVITY, _mapModel.sceneId, _stampQuest.uid + ActivityVisibilityOffsetEnum.PERSONNALITY_STAMP));
		}
		#endregion
		#region Handlers
		private void EnterClickZoneHandler(TouchModule touch)
		{
			// Uses button slot 1, the same slot ExitClickZoneHandler and TouchClickHandler hide.
			UnityEngine.UI.Button cb = UniqueButtonManager.instance.ShowUniqueButton(1, true);
			cb.onClick.AddListener(ButtonClickHandler);
		}

		private void ButtonClickHandler()
		{
			// The agent argument is not used by TouchClickHandler, so null is passed.
			TouchClickHandler(null);
		}
		
		private void ExitClickZoneHandler(TouchModule touch)
		{
			UniqueButtonManager.instance.HideUniqueButton(1);
		}
		
		private void TouchClickHandler(Agent a)
		{
			// Taps are ignored unless the application is in game.
			if(_applicationModel.applicationState != ApplicationState.IN_GAME) return;
			CheckPSQuestQuestionMarkVisibility();
			UniqueButtonManager.instance.HideUniqueButton(1);
			// Unbinding keeps the tap button from reappearing while the pre-scenario and popups
			// are up; CancelQuestHandler or RestoreData rebinds them.
			_touchModule.enterClickZone.Unbind(EnterClickZoneHandler);
			_touchModule.exitClickZone.Unbind(ExitClickZoneHandler);

			// Bound before StartScenario so a terminate raised during that call is still received.
			_scenarioService.terminate.Bind(PreScenarioEndsHandler);
			_scenarioService.StartScenario(_stampQuest.preScenario, _stampQuest, this.gameObject);

			if(_exclaMark != null) 
			{
				_dialogMark.SetActive(false);
				_exclaMark.SetActive(false);
			}
			
			_touchClickHandler = true;
		}
		
		/// <summary>
		/// Unfreezes the player once the pre-scenario ends and opens the start popup.
		/// </summary>
		public void PreScenarioEndsHandler(bool a)
		{
			_scenarioService.terminate.Unbind(PreScenarioEndsHandler);
			Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));
			ShowValidationPopup();
		}
		
		private void ShowValidationPopup()
		{
			// The start popup is used as a PSPopupView for the quest, horse and buy button fields.
			AbstractPopupView popup =  PopupManager.instance.PushView((int)PopUpNames.PS_START);
			PSPopupView psPopup = popup as PSPopupView;
			psPopup.FillPSQuestPopup(_stampQuest, _horsesModel.GetCurrentHorse(), _langModel, _navigationModel);
			psPopup.UpdateBuyButton(_currencyModel.softCurrency);
			Dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE_FULL));
			// Each entry in the quest's texts dictionary is written into the popup field with the
			// same key.
			foreach(string s in _stampQuest.texts.Keys)
			{
				popup.UpdateText(s, _stampQuest.texts[s]);
			}
			// Cancel goes to CancelQuestHandler, validate to ValidateQuestHandler and buy to
			// BoughtPSHandler.
			popup.cancelSignal.Bind(CancelQuestHandler);
			popup.validateSignal.Bind(ValidateQuestHandler);
			psPopup.bought.Bind(BoughtPSHandler);
		}

		/// <summary>
		/// The unavailable-slot popup opens only when the horse lacks this stamp and has no free
		/// slot; otherwise a purchase confirmation for the quest's soft cost is requested, and
		/// confirming calls BoughtValidateHandler.
		/// </summary>
		private void BoughtPSHandler(bool a)
		{
			if (!_currentHorse.HasPersonalityStamp((int) _stampQuest.stamp) && !(_currentHorse.HasPersonalityStampSlotAvailable()))
			{
				ShowUnavailableSlotPopup();
			}
			else
			{
				Dispatcher.Dispatch(new BuyingConfirmationEvent(BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION, null, _langModel.GetText(_langModel.LoadFileFromName(_buyingConfirmationTranslations.BUYING_CONFIRMATION_TITLE_TUPLE.file), _buyingConfirmationTranslations.BUYING_CONFIRMATION_TITLE_TUPLE.key), _langModel.GetText(_langModel.LoadFileFromName(questSpriteLibrary.psToTraduction[_stampQuest.stamp].file), questSpriteLibrary.psToTraduction[_stampQuest.stamp].key), new Price(0, _stampQuest.softCost), this.BoughtValidateHandler, null));
			}
		}
		
		/// <summary>
		/// Switching to the store while this mediator's start popup is open cancels it as if the
		/// player pressed cancel.
		/// </summary>
		private void ApplicationStateChangedHandler(ApplicationState applicationState)
		{
			if(applicationState == ApplicationState.STORE)
			{
				AbstractPopupView popup = PopupManager.instance.GetView((int)PopUpNames.PS_START);
				if(popup.root.activeSelf && _touchClickHandler)
				{
					CancelQuestHandler(0);
				}
			}
		}

		/// <summary>
		/// Grants the stamp to the current horse, then pops a view; StartPersonalityStampQuest pops
		/// another before starting.
		/// </summary>
		private void BoughtValidateHandler(int a)
		{
			Dispatcher.Dispatch(new HorseEvent(HorseEvent.ADD_STAMP, _currentHorse, _stampQuest.stamp));
			PopupManager.instance.PopView();
			StartPersonalityStampQuest();
		}
		
		/// <summary>
		/// Closes the start popup and returns the NPC to its tappable idle state; clearing the flag
		/// stops a later store switch from cancelling again.
		/// </summary>
		private void CancelQuestHandler(int a)
		{
			PopupManager.instance.PopView();
			CheckPSQuestQuestionMarkVisibility();
			_touchModule.enterClickZone.Bind(EnterClickZoneHandler);
			_touchModule.exitClickZone.Bind(ExitClickZoneHandler);
			_touchModule.ForceClickAreaComputation();
			_touchModule.SkipNextFrame();
			_touchClickHandler = false;
		}
		
		/// <summary>
		/// Starts directly when personality stamp quests may run alongside other activities;
		/// otherwise asks the player to leave those first.
		/// </summary>
		private void ValidateQuestHandler(int a)
		{
			if(_questModel.CanDoParallelActivity(ParallelActivityType.PERSONNALITY_STAMPS))
			{
				StartPersonalityStampQuest();
			}
			else
			{
				ShowLeaveActivitiesPopup();
			}
		}

		/// <summary>
		/// The popped view is the start popup, or the one under a just-closed popup. The current
		/// stamp quest is set before START_STAMP_QUEST is dispatched, and the per-update zone check
		/// begins.
		/// </summary>
		private void StartPersonalityStampQuest()
		{
			PopupManager.instance.PopView();
			_exclaMark.gameObject.SetActive(false);
			_dialogMark.gameObject.SetActive(false);

			Dispatcher.Dispatch(new QuestEvent(QuestEvent.CHANGE_STAMP_QUEST, _stampQuest));
			Dispatcher.Dispatch(new QuestEvent(QuestEvent.START_STAMP_QUEST, _stampQuest));
			_updateService.updated.Bind(UpdateServiceHandler);

			_scenarioService.terminate.Bind(QuestScenarioEndsHandler);
			_scenarioService.StartScenario(_stampQuest.scenario, _stampQuest, this.gameObject);
			_scenarioService.cancel.Bind(ScenarioCancelHandler);
		}

		/// <summary>
		/// Cancelling the quest scenario skips the end popups and goes straight to RestoreData.
		/// </summary>
		private void ScenarioCancelHandler(bool a)
		{
			_scenarioService.cancel.Dispose();
			RestoreData();
		}

		private void ShowLeaveActivitiesPopup()
		{
			AbstractPopupView popup = PopupManager.instance.PushView((int)PopUpNames.LEAVE_ACTIVITIES);
			StringBuilder msg = new StringBuilder();
			msg.Append(_langModel.GetText(_langModel.LoadFileFromName(_buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.file), _buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.key));
			// The ACTIVITY_VAR placeholder in the leave-activity title is replaced with the
			// translated activity name.
			msg = msg.Replace(ActivityTranslations.ACTIVITY_VAR, _langModel.GetText(_langModel.LoadFileFromName(_activityTranslations.BRAVERY_SEAL_TUPLE.file), _activityTranslations.BRAVERY_SEAL_TUPLE.key));
			popup.UpdateText("Title", msg.ToString().ToUpper());
			popup.validateSignal.Bind(ValidateLeaveActivitiesHandler);
			popup.cancelSignal.Bind(CancelLeaveActivitiesHandler);
		}

		/// <summary>
		/// Closes this popup and cancels other activities; StartPersonalityStampQuest then pops the
		/// start popup beneath it.
		/// </summary>
		private void ValidateLeaveActivitiesHandler(int popupId)
		{
			PopupManager.instance.PopView();
			Dispatcher.Dispatch(new ActivityEvent(ActivityEvent.CANCEL_ACTIVITIES));
			StartPersonalityStampQuest();
		}

		/// <summary>
		/// Two views close here: this popup, then the start popup beneath it through
		/// CancelQuestHandler.
		/// </summary>
		private void CancelLeaveActivitiesHandler(int popupId)
		{
			PopupManager.instance.PopView();
			CancelQuestHandler(popupId);
		}

		private void ShowUnavailableSlotPopup()
		{
			StandardPopup popup = (StandardPopup) PopupManager.instance.PushView((int)PopUpNames.PS_UNAVAILABLE_SLOT);
			popup.validateSignal.Bind(ValidateUnavailableSlotHandler);
		}

		/// <summary>
		/// As with the leave-activities popup, the second PopView in CancelQuestHandler closes the
		/// start popup beneath this one.
		/// </summary>
		private void ValidateUnavailableSlotHandler(int popupId)
		{
			PopupManager.instance.PopView();
			CancelQuestHandler(popupId);
		}
		
		/// <summary>
		/// Drops the scenario callbacks before branching on the quest's final state.
		/// </summary>
		private void QuestScenarioEndsHandler(bool a)
		{
			Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));
			_scenarioService.terminate.Unbind(QuestScenarioEndsHandler);
			if(_scenarioService.cancel.HasCallback(ScenarioCancelHandler))
			{
				_scenarioService.cancel.Unbind(ScenarioCancelHandler);
			}
			EndCurrentQuestHandler(_stampQuest.state);
		}

		/// <summary>
		/// Success plays the post-scenario with the player frozen; failure shows the fail popup
		/// right away; any other state only stops the per-update check here.
		/// </summary>
		private void EndCurrentQuestHandler(QuestTool.Enum.QuestState state)
		{
			if(state == QuestTool.Enum.QuestState.SUCCESS || state == QuestTool.Enum.QuestState.FAILURE)
			{
				Dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE_FULL));
				if(state == QuestTool.Enum.QuestState.SUCCESS)
				{
					Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, true));
					_scenarioService.terminate.Bind(PostScenarioEndsHandler);
					_scenarioService.StartScenario(_stampQuest.postScenario, _stampQuest, this.gameObject);
				}
				else
				{
					TerminateRunningQuest(state);
				}
			}
			
			if(_updateService.updated.HasCallback(UpdateServiceHandler)) 
			{
				_updateService.updated.Unbind(UpdateServiceHandler);
			}
		}
		
		/// <summary>
		/// Runs after the success post-scenario: unfreezes the player, re-shows the NPC and shows
		/// the result popup.
		/// </summary>
		private void PostScenarioEndsHandler(bool a)
		{
			_scenarioService.terminate.Unbind(PostScenarioEndsHandler);
			Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));
			if(_npc != null)
			{
				_npc.SetActive(true);
			}
			TerminateRunningQuest(_stampQuest.state);
		}

		/// <summary>
		/// Success or failure pushes a result popup whose buttons both close it; only success binds
		/// sharing; for other states no popup is pushed, and RestoreData runs in every case.
		/// </summary>
		private void TerminateRunningQuest(QuestTool.Enum.QuestState state)
		{
			AbstractPopupView popup = null;
			if(state == QuestTool.Enum.QuestState.SUCCESS)
			{
				popup = PopupManager.instance.PushView((int)PopUpNames.PS_SUCCESS);
			}
			else if(state == QuestTool.Enum.QuestState.FAILURE)
			{
				popup = PopupManager.instance.PushView((int)PopUpNames.PS_FAIL);
			}
			PSPopupView psPopup = popup as PSPopupView;
			if(psPopup != null)
			{
				psPopup.FillPSQuestPopup(_stampQuest, _currentHorse, _langModel, _navigationModel);
				popup.validateSignal.Bind(CloseEndQuestView);
				popup.cancelSignal.Bind(CloseEndQuestView);
			}
			
			if(popup != null && state == QuestTool.Enum.QuestState.SUCCESS)
			{
				popup.shareSignal.Bind(ShareQuestSuccess);
			}
			RestoreData();
		}

		/// <summary>
		/// Closes the result popup and unfreezes the player.
		/// </summary>
		private void CloseEndQuestView(int id)
		{
			PopupManager.instance.PopView();
			Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));
		}

		private void ShareQuestSuccess(int a)
		{
			_prisaroSocialShareService.SharePersonalityQuestSucceed(_horsesModel.GetCurrentHorse());
		}

		/// <summary>
		/// Returns everything to the pre-quest state: removes the navigation objective, clears the
		/// current stamp quest, rebinds the click-zone handlers once each and puts the NPC back at
		/// its spawn pose.
		/// </summary>
		private void RestoreData()
		{
			Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.REMOVE_OBJECTIVE, _stampQuest.objective));

			Dispatcher.Dispatch(new QuestEvent(QuestEvent.CHANGE_STAMP_QUEST, null));

			if(!_touchModule.enterClickZone.HasCallback(EnterClickZoneHandler))
			{
				_touchModule.enterClickZone.Bind(EnterClickZoneHandler);
			}
			
			if(!_touchModule.exitClickZone.HasCallback(ExitClickZoneHandler))
			{
				_touchModule.exitClickZone.Bind(ExitClickZoneHandler);
			}
			
			_npc.SetActive(true);
			_npc.transform.position = _stampQuest.position;
			_npc.transform.rotation = _stampQuest.rotation;			

			CheckPSQuestQuestionMarkVisibility();
			
			if(_stampQuest.npc.GetModule<LocomotionModule>() != null)
			{
				_stampQuest.npc.GetModule<LocomotionModule>().Stop();
			}
			// The quest's state-change listeners are disposed before its state goes back to
			// WAITING, and the agent's actor and body origin are moved to the spawn pose.
			_stampQuest.stateChanged.Dispose();
			_stampQuest.state = QuestTool.Enum.QuestState.WAITING;
			_stampQuest.npc.actor.position = _stampQuest.position;
			_stampQuest.npc.actor.orientation = _stampQuest.rotation;
			_stampQuest.npc.GetModule<BodyModule>().SetOrigin(_stampQuest.position, _stampQuest.rotation);
			
			if(_updateService.updated.HasCallback(UpdateServiceHandler)) 
			{
				_updateService.updated.Unbind(UpdateServiceHandler);
			}
		}

		/// <summary>
		/// Leave check: squared horizontal distance (y ignored) against the squared zone size. With
		/// a zone size of 10 (100) and the player 6 and 9 units off on x and z, 36 + 81 = 117
		/// exceeds 100, so the player is outside.
		/// </summary>
		private void UpdateServiceHandler(float a)
		{
			Vector3 zDirection = _stampQuest.zonePosition - _playerModel.position;
			float sqrTargetDistance = (_stampQuest.zonePosition.x - _playerModel.position.x) * (_stampQuest.zonePosition.x - _playerModel.position.x) + (_stampQuest.zonePosition.z - _playerModel.position.z) * (_stampQuest.zonePosition.z - _playerModel.position.z);
			if(sqrTargetDistance > _sqrZoneSize)
			{
				zDirection.Normalize();
				// Outside the zone the popup opens only when the player does not face the zone
				// centre (dot product under 0.1) and the look direction is not locked; the handler
				// unbinds itself so the popup opens once.
				if(Vector3.Dot(zDirection, _playerModel.agent.actor.direction) < 0.1f && !_playerModel.lockLookAt)
				{
					_updateService.updated.Unbind(UpdateServiceHandler);
					AbstractPopupView popup = PopupManager.instance.PushView((int)PopUpNames.LEAVE_ACTIVITIES);
					StringBuilder msg = new StringBuilder();
					msg.Append(_langModel.GetText(_langModel.LoadFileFromName(_buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.file), _buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.key));
					msg = msg.Replace(ActivityTranslations.ACTIVITY_VAR, _langModel.GetText(_langModel.LoadFileFromName(_activityTranslations.BRAVERY_SEAL_TUPLE.file), _activityTranslations.BRAVERY_SEAL_TUPLE.key));
					popup.UpdateText("Title", msg.ToString().ToUpper());
					popup.cancelSignal.Bind(CancelLeavePopupHandler);
					popup.validateSignal.Bind(ValidateLeavePopupHandler);
				}
			}
		}
		
		/// <summary>
		/// Choosing to stay brakes the player and plays the transition screen; its state exits
		/// drive the teleport back into the zone.
		/// </summary>
		private void CancelLeavePopupHandler(int popup)
		{
			PopupManager.instance.PopView();
			Dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE_FULL));
			_watcher = _uiModel.animatedUICollection[AnimatedUIEnum.TRANSITION_SCREEN].GetBehaviour<StateMachineWatcher>();
			_watcher.stateExit.Bind(ExitTransitionInHandler);
			Dispatcher.Dispatch(new UIEvent(UIEvent.PLAY_ANIMATED_UI, AnimatedUIEnum.TRANSITION_SCREEN));
		}
		
		/// <summary>
		/// After TransitionIn the player is placed 2 units inside the zone edge on the line from
		/// the centre, facing the centre; with a zone size of 10 and the player east of it, that is
		/// 8 units east. After TransitionOut the watcher is unbound and the zone check resumes.
		/// </summary>
		private void ExitTransitionInHandler(AnimatorStateInfo info)
		{
			if(info.IsName("Base Layer.TransitionIn") && _watcher.stateExit.HasCallback(ExitTransitionInHandler))
			{
				Vector3 fromTarget = Vector3.Normalize(new Vector3(_playerModel.position.x - _stampQuest.zonePosition.x, 0, _playerModel.position.z - _stampQuest.zonePosition.z));
				Vector3 teleportPosition = _stampQuest.zonePosition + (fromTarget * (_stampQuest.zoneSize - 2f));
				if(_playerModel.environment.terrainReference != null)
				{
					// Snaps the teleport height to the terrain when one is referenced.
					teleportPosition.y = TerrainUtils.GetHeight(_playerModel.environment.terrainReference, teleportPosition.x, teleportPosition.z, true);
				}
				Dispatcher.Dispatch(new TeleportEvent(TeleportEvent.TELEPORT_TO_POSITION, teleportPosition, Quaternion.LookRotation(-fromTarget), false));
				Dispatcher.Dispatch(new MVCEvent(CameraEvent.RESET));
			}
			else if(info.IsName("Base Layer.TransitionOut") && _watcher.stateExit.HasCallback(ExitTransitionInHandler))
			{
				_watcher.stateExit.Unbind(ExitTransitionInHandler);
				_updateService.updated.Bind(UpdateServiceHandler);
			}
		}
		
		/// <summary>
		/// Leaving stops the running scenario with CANCEL, detaches the quest end handler and
		/// resets through RestoreData.
		/// </summary>
		private void ValidateLeavePopupHandler(int popup)
		{
			PopupManager.instance.PopView();
			_scenarioService.StopCurrentScenario(QuestTool.Enum.QuestState.CANCEL, true);
			_scenarioService.terminate.Unbind(QuestScenarioEndsHandler);
			RestoreData();
		}
		#endregion
		#region Mediator Destructor
		/// <summary>
		/// Each unbind checks for null and an existing callback, since Destroy can run before
		/// ModelsReady, before the agent exists or after handlers were already unbound.
		/// </summary>
		override public void Destroy()
		{
			if(_applicationModel != null && _applicationModel.applicationStateChanged.HasCallback(ApplicationStateChangedHandler)) 
			{
				_applicationModel.applicationStateChanged.Unbind(ApplicationStateChangedHandler);
			}
			
			if(_horsesModel != null && _horsesModel.currentHorseChanged.HasCallback(CurrentHorseChangedHandler))
			{
				_horsesModel.currentHorseChanged.Unbind(CurrentHorseChangedHandler);
			}
			if(_playerModel != null && _playerModel.currentHorseChanged.HasCallback(CurrentHorseChangedHandler))
			{
				_playerModel.currentHorseChanged.Unbind(CurrentHorseChangedHandler);
			}
			if(_currentHorse != null && _currentHorse.stampMaskChanged.HasCallback(HorseStampMaskChangedHandler))
			{
				_currentHorse.stampMaskChanged.Unbind(HorseStampMaskChangedHandler);
			}
			if(_questModel != null && _questModel.challengeActiveChanged.HasCallback(ChallengeStatusChangedHandler))
			{
				_questModel.challengeActiveChanged.Unbind(ChallengeStatusChangedHandler);
			}
			if(_touchModule != null && _touchModule.enterClickZone.HasCallback(EnterClickZoneHandler))
			{
				_touchModule.enterClickZone.Unbind(EnterClickZoneHandler);
			}
			if(_touchModule != null && _touchModule.exitClickZone.HasCallback(ExitClickZoneHandler))
			{
				_touchModule.exitClickZone.Unbind(ExitClickZoneHandler);
			}
			if(_updateService != null && _updateService.updated.HasCallback(UpdateServiceHandler))
			{
				_updateService.updated.Unbind(UpdateServiceHandler);
			}
			
			base.Destroy();
		}
		#endregion
	}
}
