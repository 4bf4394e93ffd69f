/*
 * Drives one challenge placed on the map. Once the current horse and the scene's activity model
 * are ready, it builds an NPC agent whose vision watches for the player's agent and shows the
 * challenge's map marker, and it opens the start popup when the player comes in sight. From that
 * popup the player can cancel, open the leaderboard, pay to skip a timer or validate. Validating
 * leads through an optional leave-activities popup and the power-up popup to starting the
 * challenge scenario. When the scenario terminates, rewards for the earned star count are
 * dispatched and a success or failure popup follows. RestoreData resets the objective, active
 * challenge, quest state and power-ups after a cancelled run and when a result popup closes.
 */
using System;
using Ownion.Mediator;
using System.Collections.Generic;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Avocadow.AI.Core.Msa;
using Avocadow.Type;
using Prisaro.Type.Enum;
using Prisaro.Service;
using Avocadow.Enum;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.AI.Core;
using Assets.Source.View.Map;
using Prisaro.Asset;
using UnityEngine;
using Prisaro.View;
using Assets.Source.Type.Quest.Cookbook;
using Avocadow.Type.Meta;
using System.Collections;
using UIManager;
using Assets.Source.Service;
using QuestTool.Enum;
using OwnionLang.Model;
using QuestTool.Type;
using System.Text;

namespace Prisaro.Mediator
{
	public class ChallengeMediator : AbstractMediator
	{
		/// <summary>
		/// Radius of the agent's vision sphere, so the player triggers the popup when within this
		/// distance of the challenge.
		/// </summary>
		public static readonly float VISION_SPHERE_RADIUS = 4;
		public ActivityTranslations activityTranslations;
		public BuyingConfirmationTranslations buyingConfirmationTranslations;

		private PlayerModel _playerModel;
		public PlayerModel playerModel {
			get {
				return _playerModel;
			}
		}

		private Timer _timer;

		public Timer timer {
			get {
				return _timer;
			}
		}

		private MapModel _mapModel;
		private NavigationModel _navigationModel;
		private LangModel _langModel;
		private ApplicationModel _applicationModel;
		private QuestModel _questModel;
		private CurrencyModel _currencyModel;
		private UIModel _uiModel;
		private HorsesModel _horsesModel;
		private ActivityModel _activityModel;
		private UserModel _userModel;
		private ScenarioService _scenarioService;
		/// <summary>
		/// Stays -1 until CreateChallengeAgent takes the next id from MarkerIdProvider, and the
		/// same id is used whenever the marker is created.
		/// </summary>
		private int _markerId = -1;
		private Agent _agent;

		/// <summary>
		/// Must be set before ModelsReady, which reads its rewards and duration right away.
		/// </summary>
		private AbstractChallenge _abstractChallenge;

		public AbstractChallenge challenge
		{
			get
			{
				return _abstractChallenge;
			}
			set
			{
				_abstractChallenge = value;
			}
		}

		/// <summary>
		/// True while HorseOnSightHandler is bound on the vision module, so
		/// ActiveChallengeChangedHandler binds or unbinds it only once per change.
		/// </summary>
		private bool _isLookingForPlayer;
		private GameObject _halo;

		public GameObject halo
		{
			get {
				return _halo;
			}
			set
			{
				_halo = value;
			}
		}

		private ChallengePopupView _popup;
		private Dictionary<string, string> _arguments = new Dictionary<string, string>();

		public Dictionary<string, string> arguments {
			get {
				return _arguments;
			}
		}

		private PrisaroSocialShareService _prisaroSocialShareService;
		private MusicService _musicService;
		private DuplicatedItemsService _itemDuplicationService;
		private AssetPoolService _assetPoolService;
		private LoadAssetService _loadAssetService;
		protected GiftBoxModel _giftBoxModel;
		private InventoryModel _inventoryModel;

		public override void Initialize()
		{
			_playerModel = WaitModel<PlayerModel>();
			_mapModel = WaitModel<MapModel>();
			_navigationModel = WaitModel<NavigationModel>();
			_applicationModel = GetModel<ApplicationModel>();
			_uiModel = GetModel<UIModel>();
			_questModel = WaitDuplicate<QuestModel>(_applicationModel.sceneId);
			_activityModel = WaitDuplicate<ActivityModel>(_applicationModel.sceneId);
			_currencyModel = GetModel<CurrencyModel>();
			_giftBoxModel = GetModel<GiftBoxModel>();
			_userModel = GetModel<UserModel>();
			_scenarioService = GetServiceById<ScenarioService>(ScenarioService.CHALLENGE);
			_musicService = GetService<MusicService>();
			_horsesModel = WaitModel<HorsesModel>();
			_langModel = GetModel<LangModel>();
			_assetPoolService = GetService<AssetPoolService>();
			_inventoryModel = GetModel<InventoryModel>();
			_prisaroSocialShareService = GetService<PrisaroSocialShareService>();
			_itemDuplicationService = GetService<DuplicatedItemsService>();
			_loadAssetService = GetService<LoadAssetService>();
		}

		public override void ModelsReady()
		{
			// Fills missing reward items from the inventory for positive ids. The same index reads
			// both lists, so itemsIdRewards must be at least as long as itemRewards.
			for (int i = 0; i < challenge.itemRewards.Count; i++)
			{
				if (challenge.itemRewards[i] == null && challenge.itemsIdRewards[i] > 0)
				{
					challenge.itemRewards[i] = _inventoryModel.GetItemById((uint)challenge.itemsIdRewards[i]);
				}
			}
			// The timer is built from the first entry of the challenge's durations.
			_timer = new Timer(_abstractChallenge.duration[0], 1f, false, _playerModel.environment);

			_playerModel.currentHorseChanged.Bind(CurrentHorseChangedHandler);
			_activityModel.stateChanged.Bind(ActivityModelStateChangedHandler);
			// Called once directly so the agent is created at once if both conditions already
			// hold; otherwise either bound signal retries the check later.
			CurrentHorseChangedHandler(_playerModel.currentHorse);

			_questModel.challengeActiveChanged.Bind(ActiveChallengeChangedHandler);
		}

		// The challenge's popup shows the current horse and the best score and last play that the map's synchronization
		// reads back with its visible activities: the challenge looks for the player once both are there.
		private void CurrentHorseChangedHandler(Prisaro.Type.Horse horse)
		{
			if (_playerModel.currentHorse != null && _activityModel.state == Ownion.Model.ModelState.READY)
			{
				// Both signals are unbound before the agent is built, so CreateChallengeAgent runs
				// only once.
				_playerModel.currentHorseChanged.Unbind(CurrentHorseChangedHandler);
				_activityModel.stateChanged.Unbind(ActivityModelStateChangedHandler);
				CreateChallengeAgent();
			}
		}

		private void ActivityModelStateChangedHandler(Ownion.Model.ModelState state)
		{
			CurrentHorseChangedHandler(_playerModel.currentHorse);
		}

		private void CreateChallengeAgent()
		{

			_agent = new Agent();

			Body body = new Body();
			Vision vision = new Vision();
			Activation activation = new Activation();

			body.boundingSphereRadius = 1f;
			vision.visionFieldOfView = 360f;
			vision.visionSphereRadius = VISION_SPHERE_RADIUS;
			vision.visionType = UpdateMethod.EVENT_DRIVEN;
			activation.frustumSize = 25;

			_agent.actor = new Actor(gameObject, new Engine());

			// The agent joins the NPC team before its modules are added and is registered with the
			// environment only after all three are in place.
			_playerModel.environment.GetTeamByName("NPC").Add(_agent);
			_agent.AddModule<BodyModule>(new BodyModule(transform.position, Quaternion.identity, body));
			_agent.AddModule<VisionModule>(new VisionModule(vision));
			_agent.AddModule<ActivationModule>(new ActivationModule(activation));
			_playerModel.environment.AddAgent(_agent);

			_markerId = MarkerIdProvider.GetNextMarkerId();
			_isLookingForPlayer = true;
			_agent.GetModule<VisionModule>().BindOnSight(_playerModel.agent.id, HorseOnSightHandler);

			// The visibility id is the challenge uid plus the challenge offset. If it is already
			// visible, the marker is created now; otherwise that waits for the activation module's
			// first resume.
			if (_activityModel.visibleActivity.Contains(_abstractChallenge.uid + ActivityVisibilityOffsetEnum.CHALLENGE))
			{
				Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, _markerId, _abstractChallenge, IconViewEnum.CHALLENGE, _assetPoolService.LoadGameObject(_abstractChallenge.marker), _abstractChallenge.position));
			}
			else
			{
				(_agent.GetModule<ActivationModule>() as ActivationModule).resumed.Bind(ChallengeActivateHandler);
			}
		}

		private void ChallengeActivateHandler(ActivationModule activation)
		{
			// Unbound first so the marker is created and the activity marked visible only on the
			// first resume.
			activation.resumed.Unbind(ChallengeActivateHandler);
			Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, _markerId, _abstractChallenge, IconViewEnum.CHALLENGE, _assetPoolService.LoadGameObject(_abstractChallenge.marker), _abstractChallenge.position));
			Dispatcher.Dispatch(new ActivityEvent(ActivityEvent.SET_VISIBLE_ACTIVITY, _mapModel.sceneId, _abstractChallenge.uid + ActivityVisibilityOffsetEnum.CHALLENGE));
		}

		private void ActiveChallengeChangedHandler(bool isActive)
		{
			// The isActive argument is not read. When no challenge is active, the halo is shown
			// and sight detection resumes; when one is active, both are suspended. _halo must be
			// set before this runs.
			if (_questModel.challengeActive == null && !_isLookingForPlayer && _agent != null)
			{
				_halo.SetActive(true);
				_agent.GetModule<VisionModule>().BindOnSight(_playerModel.agent.id, HorseOnSightHandler);
				_isLookingForPlayer = true;
			}
			else if (_questModel.challengeActive != null && _isLookingForPlayer && _agent != null)
			{
				_isLookingForPlayer = false;
				_halo.SetActive(false);
				_agent.GetModule<VisionModule>().UnbindOnSight(_playerModel.agent.id, HorseOnSightHandler);
			}
		}

		private void HorseOnSightHandler(Agent a)
		{
			// Also called with null to reopen the start popup from the retry, cancel and
			// leaderboard paths; the argument is never read.
			_musicService.PlaySfx(SfxSoundEnum.TRIGGER);

			_popup = UIManager.PopupManager.instance.PushView((int)PopUpNames.START_CHALLENGE) as ChallengePopupView;
			_popup.FillChallengePopup(challenge, _playerModel.currentHorse, _langModel, _navigationModel, _userModel, _loadAssetService);
			_popup.cancelSignal.Bind(CancelChallengeHandler);
			_popup.validateSignal.Bind(ValidateChallengeHandler);
			_popup.skipButton.clicked.Bind(SkipCookingTimeHandler);

			// The leaderboard handler is added only if this view does not already have it.
			if (!_popup.showLeaderboard.HasCallback(ShowLeaderboardHandler))
			{
				_popup.showLeaderboard.Bind(ShowLeaderboardHandler);
			}
			// Saves the player's position and rotation in this scene each time the start popup
			// opens.
			Dispatcher.Dispatch(new LocationEvent(LocationEvent.SAVE_PLAYER_LOCATION, _playerModel.position, _playerModel.rotation, _mapModel.sceneId));
		}

		private int _lastSkipCost = -1;

		public void SkipCookingTimeHandler(int numCurrency)
		{
			// Remembered for BoughtSkipCookingTime, which the confirmation calls back with an
			// argument it ignores.
			_lastSkipCost = numCurrency;
			StringBuilder title = new StringBuilder();
			title.Append(_langModel.GetText(_langModel.LoadFileFromName(buyingConfirmationTranslations.BUYING_SKIP_TIMER_TITLE_TUPLE.file),
			                                buyingConfirmationTranslations.BUYING_SKIP_TIMER_TITLE_TUPLE.key));
			// Replaces the ACTIVITY_VAR placeholder in the translated title with the translated
			// name of the challenge.
			title = title.Replace(ActivityTranslations.ACTIVITY_VAR, 
			                      _langModel.GetText(_langModel.LoadFileFromName(activityTranslations.CHALLENGE_TUPLE.file),
			                                  activityTranslations.CHALLENGE_TUPLE.key));
			Dispatcher.Dispatch(new BuyingConfirmationEvent(BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION,
			                                                _popup.timer,
			                                                title.ToString(),
			                                                _langModel.GetText(_langModel.LoadFileFromName(buyingConfirmationTranslations.BUYING_SKIP_TIMER_CONTENT_TUPLE.file),
			                                                                                               buyingConfirmationTranslations.BUYING_SKIP_TIMER_CONTENT_TUPLE.key),
			                                                BoughtSkipCookingTime));
		}

		private void BoughtSkipCookingTime(int a)
		{
			Dispatcher.Dispatch(new QuestEvent(QuestEvent.SKIP_COOKING_TIME, _abstractChallenge, _lastSkipCost));
		}

		private void ShowLeaderboardHandler(bool a)
		{
			// The guard keeps a single binding. After a gift is sent, RelaunchLeaderboard reopens
			// the start popup and asks for the leaderboard again.
			if (!_giftBoxModel.sendGiftEnded.HasCallback(RelaunchLeaderboard))
			{
				_giftBoxModel.sendGiftEnded.Bind(RelaunchLeaderboard);
			}
			Dispatcher.Dispatch(new GetChallengeLeaderboardEvent(GetChallengeLeaderboardEvent.GET_LEADERBOARD, _abstractChallenge.uid));
		}

		private void RelaunchLeaderboard(bool a)
		{
			HorseOnSightHandler(null);
			ShowLeaderboardHandler(true);
		}

		private void CancelChallengeHandler(int viewId)
		{
			// Resets the leaderboard, pops the start popup and drops the gift-sent relaunch. Quest
			// state is untouched because nothing has started yet.
			Dispatcher.Dispatch(new MVCEvent(GetChallengeLeaderboardEvent.RESET_LEADERBOARD));
			_questModel.challengeSkipped.Dispose();
			PopupManager.instance.PopView();
			if (_giftBoxModel.sendGiftEnded.HasCallback(RelaunchLeaderboard))
			{
				_giftBoxModel.sendGiftEnded.Unbind(RelaunchLeaderboard);
			}
		}

		private void ValidateChallengeHandler(int viewId)
		{
			_questModel.challengeSkipped.Dispose();
			// If a challenge may run alongside current activities, it goes straight to power-ups;
			// otherwise the player is first asked to leave them.
			if (_questModel.CanDoParallelActivity (ParallelActivityType.CHALLENGE))
				ShowPowerUpPopup ();
			else
				ShowChoicePopup ();
		}

		void ShowChoicePopup ()
		{
			AbstractPopupView popup = PopupManager.instance.PushView ((int)PopUpNames.LEAVE_ACTIVITIES);
			StringBuilder title = new StringBuilder ();
			title.Append (_langModel.GetText (_langModel.LoadFileFromName (buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.file),
				buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.key));
			title = title.Replace (ActivityTranslations.ACTIVITY_VAR,
				_langModel.GetText (_langModel.LoadFileFromName (activityTranslations.CHALLENGE_TUPLE.file),
					activityTranslations.CHALLENGE_TUPLE.key));
			// The title is uppercased and written into the popup's text element named "Title".
			popup.UpdateText ("Title", title.ToString().ToUpper());
			popup.validateSignal.Bind (ValidateChoiceHandler);
			popup.cancelSignal.Bind (CancelChoiceHandler);
		}

		void ShowPowerUpPopup ()
		{
			// Pops the current view, which is the start popup, before pushing the power-up popup.
			PopupManager.instance.PopView ();
			PowerUpsPopup ventePrivee = PopupManager.instance.PushView ((int)PopUpNames.POWER_UP) as PowerUpsPopup;
			ventePrivee.isInActivity = true;
			ventePrivee.validateSignal.Bind (ValidatePowerupHandler);
			ventePrivee.cancelSignal.Bind (CancelPowerupHandler);
		}

		void ValidateChoiceHandler (int popupId)
		{
			Dispatcher.Dispatch (new ActivityEvent (ActivityEvent.CANCEL_ACTIVITIES));
			PopupManager.instance.PopView ();
			// After other activities are cancelled, the challenge proceeds only if the horse fits
			// the requirements and has every stamp bit in requirePSMask. With mask 0101 and stamps
			// 0111, ~mask | stamps is all ones (-1); with stamps 0100, bit 0 stays clear.
			// Otherwise the start popup is shown again.
			if (_abstractChallenge.requirements.IsHorseFitRequirements(_horsesModel.GetCurrentHorse(), true) &&
			    (~_abstractChallenge.requirePSMask | _horsesModel.GetCurrentHorse ().stampMask) == -1)
				ShowPowerUpPopup ();
			else
				HorseOnSightHandler (_playerModel.agent);
		}

		void CancelChoiceHandler (int popupId)
		{
			PopupManager.instance.PopView ();
			// Pops the leave-activities popup, then CancelChallengeHandler pops the start popup
			// beneath it.
			CancelChallengeHandler (popupId);
		}

		void CancelPowerupHandler (int popupId)
		{
			PopupManager.instance.PopView ();
			// Backing out of power-ups reopens the start popup instead of cancelling the
			// challenge.
			HorseOnSightHandler (null);
		}

		void ValidatePowerupHandler(int popupId)
		{
			// The power-up view is fetched and its validation executed before it is popped.
			PowerUpsPopup ventePrivee = PopupManager.instance.GetView((int)PopUpNames.POWER_UP) as PowerUpsPopup;
			ventePrivee.powerUpsValidateSignal.Execute (true);
			PopupManager.instance.PopView();
			Dispatcher.Dispatch(new MVCEvent (PlayerEvent.START_BRAKE_FULL));
			Dispatcher.Dispatch(new MVCEvent(GetChallengeLeaderboardEvent.RESET_LEADERBOARD));
			Dispatcher.Dispatch(new QuestEvent(QuestEvent.START_CHALLENGE, _abstractChallenge));
			Dispatcher.Dispatch(new QuestEvent(QuestEvent.CHANGE_CHALLENGE, _abstractChallenge));
			// The state and terminate handlers are bound before StartScenario, so the scenario's
			// outcome reaches this mediator.
			_abstractChallenge.stateChanged.Bind(CancelRunningQuestHandler);
			_scenarioService.terminate.Bind(ScenarioEndsHandler);
			_scenarioService.StartScenario (_abstractChallenge.scenario, _abstractChallenge, gameObject);
			if (_giftBoxModel.sendGiftEnded.HasCallback(RelaunchLeaderboard))
			{
				_giftBoxModel.sendGiftEnded.Unbind(RelaunchLeaderboard);
			}
		}

		private void CancelRunningQuestHandler(QuestState state)
		{
			// Only CANCEL is handled. Unbinding terminate means stopping the scenario here does
			// not also run ScenarioEndsHandler.
			if (state == QuestState.CANCEL)
			{
				_scenarioService.StopCurrentScenario(QuestState.CANCEL, true);
				Dispatcher.Dispatch(new QuestEvent(QuestEvent.CANCEL_CHALLENGE, challenge, _abstractChallenge.lastScore, false));
				_scenarioService.terminate.Unbind(ScenarioEndsHandler);
				RestoreData();
			}
		}

		private void ScenarioEndsHandler(bool a)
		{
			// A run counts as a success only in SUCCESS state with at least one star. The rewards
			// use index stars - 1, so 2 stars pays the second entry of each reward list. Any other
			// outcome forces the state to FAILURE.
			bool success = _abstractChallenge.state == QuestState.SUCCESS;
			int stars = challenge.GetLastScoreStar();

			if (stars > 0 && success)
			{
				Dispatcher.Dispatch(new QuestEvent(QuestEvent.TERMINATE_CHALLENGE,
				                                   challenge,
				                                   _abstractChallenge.lastScore,
				                                   success,
				                                   challenge.softCurrencyRewards[stars - 1],
				                                   challenge.hardCurrencyRewards[stars - 1],
				                                   challenge.itemsIdRewards[stars - 1]));
			}
			else
			{
				_abstractChallenge.state = QuestState.FAILURE;
				success = false;
			}
			// Full brake is dispatched for both outcomes before the result popup opens.
			Dispatcher.Dispatch(new MVCEvent (PlayerEvent.START_BRAKE_FULL));
			_scenarioService.terminate.Unbind(ScenarioEndsHandler);
			if (success)
			{
				ChallengeSuccessHandler();
			}
			else
			{
				ChallengeFailHandler();
			}
		}

		public void ChallengeSuccessHandler()
		{
			AbstractPopupView abstractPopup = PopupManager.instance.PushView((int)PopUpNames.FINISH_CHALLENGE_SUCCESS);
			_popup = abstractPopup as ChallengePopupView;
			_popup.shareSignal.Bind(ShareSucceed);
			_popup.FillChallengePopup(challenge, playerModel.currentHorse, _langModel, _navigationModel, _userModel, _loadAssetService);
			_popup.skipButton.clicked.Bind(SkipCookingTimeHandler);
			abstractPopup.validateSignal.Bind(CloseSuccessPopupHandler);
			abstractPopup.cancelSignal.Bind(CloseSuccessPopupHandler);
			// Binding challengeSkipped lets a retry from the result popup go through
			// RetryChallengeHandler.
			_questModel.challengeSkipped.Bind(RetryChallengeHandler);
		}

		private void RetryChallengeHandler(int challengeId)
		{
			// Disposed first, so one skip triggers a single retry.
			_questModel.challengeSkipped.Dispose();
			if (challenge.uid == challengeId)
			{
				AbstractPopupView popup = PopupManager.instance.GetCurrentView();
				PopUpNames currentPopupId = (PopUpNames)popup.GetId();
				// On the success popup with duplicated items, the retry waits until every
				// duplicate is removed and then reopens the start popup. Without duplicates, and
				// on the failure popup, validation restarts when the popup hides. Both result
				// cases close through CloseSuccessPopupHandler, which also dispatches
				// ACTIVITY_DONE. On the start popup, it is reopened once hidden.
				switch(currentPopupId)
				{
					case PopUpNames.FINISH_CHALLENGE_SUCCESS:
						if (_itemDuplicationService.duplicatedItemCount > 0)
						{
							_itemDuplicationService.FinishChallengeRetry(challenge.uid);
							_itemDuplicationService.allDuplicateItemsRemoved.Bind(ChallengePopupHide);
						}
						else
							popup.hideSignal.Bind(ValidateChallengeHandler);
						CloseSuccessPopupHandler(0);
						break;
					case PopUpNames.FINISH_CHALLENGE_FAILURE:
						popup.hideSignal.Bind(ValidateChallengeHandler);
						CloseSuccessPopupHandler(0);
						break;
					case PopUpNames.START_CHALLENGE:
						popup.hideSignal.Bind(ChallengePopupHide);
						break;
				}
			}
		}

		private void ChallengePopupHide(int a)
		{
			if (_itemDuplicationService.allDuplicateItemsRemoved.HasCallback(ChallengePopupHide))
			{
				_itemDuplicationService.allDuplicateItemsRemoved.Unbind(ChallengePopupHide);
			}
			// Reopening is deferred by one frame through ReopenPopup.
			StartCoroutine(ReopenPopup());
		}

		IEnumerator ReopenPopup()
		{
			yield return null;
			HorseOnSightHandler(null);
		}

		public void ChallengeFailHandler()
		{
			AbstractPopupView abstractPopup = PopupManager.instance.PushView((int)PopUpNames.FINISH_CHALLENGE_FAILURE);
			_popup = abstractPopup as ChallengePopupView;
			_popup.FillChallengePopup(challenge, playerModel.currentHorse, _langModel, _navigationModel, _userModel, _loadAssetService);
			_popup.skipButton.clicked.Bind(SkipCookingTimeHandler);
			_popup.showLeaderboard.Bind(ShowLeaderboardHandler);
			abstractPopup.validateSignal.Bind(CloseFailPopupHandler);
			abstractPopup.cancelSignal.Bind(CloseFailPopupHandler);
			_questModel.challengeSkipped.Bind(RetryChallengeHandler);
		}

		private void CloseSuccessPopupHandler(int a)
		{
			int popupId = PopupManager.instance.GetCurrentView().GetId();
			// The duplication service is told about the closing only when the current view is the
			// success popup or FINISH_COMPETITION_FAILURE.
			if (popupId == (int)PopUpNames.FINISH_CHALLENGE_SUCCESS || popupId == (int)PopUpNames.FINISH_COMPETITION_FAILURE)
				_itemDuplicationService.FinishChallengeSuccessPopupClosed();
			
			RestoreData();
			_questModel.challengeSkipped.Dispose();
			PopupManager.instance.PopView();
			// Marks the challenge activity done in this scene, which the failure close path does
			// not do.
			Dispatcher.Dispatch(new ActivityEvent(ActivityEvent.ACTIVITY_DONE, _mapModel.sceneId, challenge.uid + ActivityVisibilityOffsetEnum.CHALLENGE, GrindableActivityType.CHALLENGE));
		}

		private void CloseFailPopupHandler(int a)
		{
			// Closing after a failure restores state but reports no activity as done.
			RestoreData();
			_questModel.challengeSkipped.Dispose();
			PopupManager.instance.PopView();
		}

		private void RestoreData()
		{
			Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.REMOVE_OBJECTIVE, _abstractChallenge.objective));
			Dispatcher.Dispatch(new QuestEvent(QuestEvent.CHANGE_CHALLENGE, null));
			// stateChanged is disposed here and bound again on each start in
			// ValidatePowerupHandler. Resetting to WAITING lets the challenge be played again.
			_abstractChallenge.stateChanged.Dispose();
			_abstractChallenge.state = QuestState.WAITING;
			Dispatcher.Dispatch(new MVCEvent(PowerUpEvent.RESTORE_POWER_UPS));
		}

		private void ShareSucceed(int a)
		{
			_prisaroSocialShareService.ShareChallengeSucceed(_abstractChallenge);
		}
	}
}
