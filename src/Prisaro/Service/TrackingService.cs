/*
 * Turns game-model signals, dispatcher events, popup changes and MSDK callbacks into analytics
 * events sent through MSDK. Each event is built with AddParameter, which registers a value under
 * the event id and also copies it into one shared string dictionary. SendEvent then adds the basic
 * player parameters, sends once on the default service, and replays the dictionary to the Flurry
 * service in batches before clearing it. Start resolves the models and binds handlers, but most
 * gameplay bindings wait until loading has ended, and which ones are bound depends on whether a
 * visiting paddock model exists and whether the current map is a competition. Counters for the
 * ridden horse, the store and the session build up between events and are reset when the event
 * that reports them is sent. Play time is saved to device preferences on a timer, on pause and on
 * destroy, and is reported and cleared by the next start-session event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ownion.Service;
using Ownion.Model;
using Prisaro.Model;
using AvocadowCore.Type.Regulator;
using AvocadowCore.Type.Extension;
using Avocadow.AI.Core.Msa;
using System.Linq.Expressions;
using QuestTool.Enum;
using QuestTool.Quest.PersonalityStamp;
using Prisaro.View.Component;
using UnityEngine;
using Avocadow;
using Assets.Source.Type;
using OwnionLang.Model;
using Assets.Source.Type.Signal;
using Prisaro.Helper;
using Prisaro.Type;
using QuestTool.Type;
using QuestTool.Type.Step;
using QuestTool.Signal.Type;
using Avocadow.DepthPhysic;
using Avocadow.AI.Core.Msa.Type;
using AvocadowCore.Type;
using AvocadowCore.Type.Condition;
using Avocadow.AI.Controller;
using Ownion.Type;
using Ownion.Event;
using Ownion.Mediator;
using Ownion.Type.Signal;
using Prisaro.Parser;
using Prisaro.Model.RoadMap;
using QuestTool.Signal.Event;
using Prisaro.Service.Matrix;
using Prisaro.Event;
using Prisaro.Type.Enum;
using UIManager;
using Prisaro.Type.Signal;
using Prisaro.Mediator;
using Prisaro.Model.Log;
using OwnionPerf;

namespace Prisaro.Service
{
	public class TrackingService : AbstractService
	{
		/// <summary>
		/// Number of parameters in each Flurry batch in SendEvent: an event holding 13 parameters
		/// goes to Flurry as a batch of 10 followed by a batch of 3.
		/// </summary>
		private readonly int MAX_FLURRY_PARAMETERS = 10;

		/// <summary>
		/// Parameters of the event being built, keyed by parameter key. The dictionary is shared by
		/// all event ids, so one event's parameters must be added and sent before another event
		/// starts.
		/// </summary>
		private Dictionary<string, string> _flurryParameterDictionnary = new Dictionary<string,string>();

		/// <summary>
		/// Model and service references are all resolved in Start. The notification service and the
		/// video reward, Facebook, visiting paddock and map models are null-checked before use,
		/// because they may be absent.
		/// </summary>
		private UserModel _userModel;

		private NavigationModel _navigationModel;

		private ApplicationModel _applicationModel;

		private HorsesModel _horsesModel;

		private GroomingModel _groomingModel;

		private InventoryModel _inventoryModel;

		private CompetitionModel _competitionModel;

		private PassiveTrainingModel _passiveTrainingModel;

		private TrainersModel _trainerModel;

		private CurrencyModel _currencyModel;

		private AchievementModel _achievementModel;

		private TrophyModel _trophyModel;

		private LoadingModel _loadingModel;

		private InventoryUIModel _inventoryUIModel;

		private PlayerModel _playerModel;

		private MapModel _mapModel;

		/// <summary>
		/// Obtained through GetDuplicate with the scene id rather than GetModel, so it is the quest
		/// model tied to the current scene.
		/// </summary>
		private QuestModel _questModel;

		private VideoRewardedModel _videoRewardModel;

		private MSDKSocialShareService _msdkSocialShareService;

		private GiftBoxModel _giftBoxModel;

		private VisitingPaddockModel _visitingPaddockModel;

		private WishListModel _wishListModel;

		private LangModel _langModel;

		private MSDKPrimaryStoreService _msdkPrimaryStoreService;

		private CameraModel _cameraModel;

		private NotificationService _notificationService;

		private FacebookModel _facebookModel;

		private TimedPackModel _timedPackModel;

		/// <summary>
		/// Last application state seen. ApplicationStateChangedHandler compares the incoming state
		/// with it before overwriting it, which is how it detects that a state was left.
		/// </summary>
		private ApplicationState _currentApplicationState = ApplicationState.IN_GAME;

		/// <summary>
		/// Game version, loaded on the first start-session event and then reused.
		/// </summary>
		private string _currentVersion = string.Empty;

		/// <summary>
		/// Static, so it is shared by every instance of this service. It keeps UserModelInitialized
		/// from sending more than one start-session event.
		/// </summary>
		private static bool _startEventSent = false;

		/// <summary>
		/// Number of full cleanings since the last paddock-stable event. Only
		/// SendPaddockStableEvent resets it; PaddockVisitedHandler reads it without resetting.
		/// </summary>
		private int _horseGroomedCount;

		/// <summary>
		/// Trophy currency baseline; trophy events report the difference from it and then move it
		/// forward.
		/// </summary>
		private int _trophyCurrency;

		/// <summary>
		/// Time.time when IN_GAME was last entered or resumed, used to add the ridden seconds when
		/// IN_GAME is left or the app pauses.
		/// </summary>
		private float _inGameStateTime;

		/// <summary>
		/// Horse whose ride statistics are being collected; the rode-horse event reports on it when
		/// it is replaced or the app pauses.
		/// </summary>
		private Horse _currentHorse;

		/// <summary>
		/// Number of times each store tab was opened during the current store visit.
		/// </summary>
		private Dictionary<InventoryUIMainState, int> _inventoryUIMainStates = new Dictionary<InventoryUIMainState, int>();

		/// <summary>
		/// Number of times each store filter was opened during the current store visit.
		/// </summary>
		private Dictionary<InventoryUISubState, int> _inventoryUISubStates = new Dictionary<InventoryUISubState, int>();

		/// <summary>
		/// Number of times each item id was selected during the current store visit.
		/// </summary>
		private Dictionary<uint, int> _storeItemFlags = new Dictionary<uint, int>();

		private int _purchaseCount;

		private float _storeTime;

		private float _inApplicationTime;

		/// <summary>
		/// The per-horse counters are static, so they are shared across instances.
		/// SendRodeHorseEvent resets the jump, time and stroke counters, and the distance is a
		/// baseline taken from the horse's ranDistance.
		/// </summary>
		private static int _horseSessionInitialDistance = 0;

		private static int _horseSessionJumpCount = 0;

		private static int _horseSessionRiddenTime = 0;

		private static int _horseSessionStrokeCount = 0;

		private string _language = string.Empty;
		/// <summary>
		/// Main quest whose stateChanged signal is currently bound to QuestStateChangedHandler,
		/// kept so the handler can be unbound when the main quest changes.
		/// </summary>
		private StoryQuest _currentQuest;

		/// <summary>
		/// While true, Paused and Resumed skip all session tracking, so showing a rewarded video
		/// does not end or start a session.
		/// </summary>
		private bool _videoRewardedIsPlaying = false;

		/// <summary>
		/// Number of times the buying confirmation popup was shown while in the store.
		/// </summary>
		private int _buyConfirmationShownCount;

		/// <summary>
		/// Set once MSDK reports successful initialization, after which the notification callback
		/// is registered and Update stops running.
		/// </summary>
		private bool _msdkInitialized;

		/// <summary>
		/// Created each time the player model reports INITIALIZED, and drives the periodic
		/// player-position event.
		/// </summary>
		private Avocadow.AI.Core.Msa.Timer _savePlayerPositionTimer;

		private readonly int PLAYER_POSITION_TIMER_DURATION = 20; // 20 seconds

		//PlayTime Parameter
		private readonly int GLOBAL_PLAY_TIME_TIMER_DURATION = 20; // 20 seconds

		/// <summary>
		/// Drives the periodic saving of session play time.
		/// </summary>
		private Ownion.Type.Timer _globalPlayTimeTimer;

		/// <summary>
		/// Timestamp.now when a rewarded video was requested; the difference at show time becomes
		/// the loading time.
		/// </summary>
		private int _rewardedVideoRequestedTime;
		/// <summary>
		/// Set by OnClickLegalButton and reported and cleared when the options popup hides; the
		/// credits flag below works the same way.
		/// </summary>
		private bool _legalButtonPressed;

		private bool _creditsButtonPressed;

		/// <summary>
		/// Tracking key for each store tab. Its keys also decide which tabs
		/// ResetStoreTrackingDictionaries sets to zero and which tab counters SendStoreEvent
		/// reports.
		/// </summary>
		private static Dictionary<InventoryUIMainState, string> _inventoryUIMainStateToTrackingId = new Dictionary<InventoryUIMainState, string>()
		{
			{InventoryUIMainState.CONSUMABLE_TAB, TrackingConstants.KEY_STORE_TAB_CONSUMABLE},
			{InventoryUIMainState.CYCLIC_SHOP_TAB, TrackingConstants.KEY_STORE_TAB_CYCLIC_SHOP},
			{InventoryUIMainState.HORSE_ITEM_TAB, TrackingConstants.KEY_STORE_TAB_HORSE_ITEM},
			{InventoryUIMainState.HORSE_TAB, TrackingConstants.KEY_STORE_TAB_HORSE},
			{InventoryUIMainState.PACK_TAB, TrackingConstants.KEY_STORE_TAB_PACK},
			{InventoryUIMainState.RIDER_ITEM_TAB, TrackingConstants.KEY_STORE_TAB_RIDER_ITEM},
		};

		/// <summary>
		/// Tracking key for each store filter. Its keys play the same role for filter counters as
		/// the tab map does for tab counters.
		/// </summary>
		private static Dictionary<InventoryUISubState, string> _inventoryUISubStateToTrackingId = new Dictionary<InventoryUISubState, string>()
		{
			{InventoryUISubState.HORSE_COAT,           TrackingConstants.KEY_STORE_FILTER_COAT},
			{InventoryUISubState.HORSE_COAT_PATTERN, TrackingConstants.KEY_STORE_FILTER_COAT_PATTERN},
			{InventoryUISubState.HORSE_LEGS_PATTERN, TrackingConstants.KEY_STORE_FILTER_SOCKS},
			{InventoryUISubState.HORSE_MANE, TrackingConstants.KEY_STORE_FILTER_MANE},
			{InventoryUISubState.HORSE_MASK, TrackingConstants.KEY_STORE_FILTER_MASK},
			{InventoryUISubState.HORSE_REINS, TrackingConstants.KEY_STORE_FILTER_REINS},
			{InventoryUISubState.HORSE_SADDLE, TrackingConstants.KEY_STORE_FILTER_SADDLE},
			{InventoryUISubState.HORSE_SADDLE_CLOTH, TrackingConstants.KEY_STORE_FILTER_SADDLE_CLOTH},
			{InventoryUISubState.HORSE_SOCKS, TrackingConstants.KEY_STORE_FILTER_GAITERS},
			{InventoryUISubState.HORSE_TAIL, TrackingConstants.KEY_STORE_FILTER_TAIL},

			{InventoryUISubState.RIDER_BOOTS, TrackingConstants.KEY_STORE_FILTER_BOOTS},
			{InventoryUISubState.RIDER_FACE, TrackingConstants.KEY_STORE_FILTER_SKIN},
			{InventoryUISubState.RIDER_GLOVES, TrackingConstants.KEY_STORE_FILTER_GLOVES},
			{InventoryUISubState.RIDER_HAIR, TrackingConstants.KEY_STORE_FILTER_HAIR},
			{InventoryUISubState.RIDER_HAT, TrackingConstants.KEY_STORE_FILTER_HAT},
			{InventoryUISubState.RIDER_PANTS, TrackingConstants.KEY_STORE_FILTER_PANTS},
			{InventoryUISubState.RIDER_TORSO, TrackingConstants.KEY_STORE_FILTER_TORSO},
		};

		/// <summary>
		/// Tracking key for each equipped item subcategory. SendCustomizationEquippedEvent skips
		/// any item whose subcategory is not listed here.
		/// </summary>
		private static Dictionary<Prisaro.Type.Enum.ItemSubCategoryType, string> _itemSubCategoryTypeToTrackingId = new Dictionary<ItemSubCategoryType, string>
		{
			//RIDER
			{ItemSubCategoryType.HAT, TrackingConstants.KEY_CUSTO_HEAD_EQUIPPED},
			{ItemSubCategoryType.HAIR_CUT, TrackingConstants.KEY_CUSTO_HAIR_EQUIPPED},
			{ItemSubCategoryType.TORSO, TrackingConstants.KEY_CUSTO_TOP_EQUIPPED},
			{ItemSubCategoryType.GLOVES, TrackingConstants.KEY_CUSTO_GLOVES_EQUIPPED},
			{ItemSubCategoryType.PANT, TrackingConstants.KEY_CUSTO_TROUSERS_EQUIPPED},
			{ItemSubCategoryType.BOOTS, TrackingConstants.KEY_CUSTO_BOOTS_EQUIPPED},

			//HORSE
			{ItemSubCategoryType.SADDLE, TrackingConstants.KEY_CUSTO_SADDLE_EQUIPPED},
			{ItemSubCategoryType.SADDLE_CLOTH, TrackingConstants.KEY_CUSTO_SADDLE_CLOTH_EQUIPPED},
			{ItemSubCategoryType.MASK, TrackingConstants.KEY_CUSTO_MASK_EQUIPPED},
			{ItemSubCategoryType.SOCKS, TrackingConstants.KEY_CUSTO_SOCKS_EQUIPPED},
			{ItemSubCategoryType.REINS, TrackingConstants.KEY_CUSTO_REINS_EQUIPPED},
			{ItemSubCategoryType.MANE, TrackingConstants.KEY_CUSTO_MANE_EQUIPPED},
			{ItemSubCategoryType.TAIL, TrackingConstants.KEY_CUSTO_TAIL_EQUIPPED},
			{ItemSubCategoryType.PRIMARY_COAT, TrackingConstants.KEY_CUSTO_COAT_EQUIPPED},
			{ItemSubCategoryType.COAT_PATTERN, TrackingConstants.KEY_CUSTO_PATTERN_EQUIPPED},
			{ItemSubCategoryType.LEGS_PATTERN, TrackingConstants.KEY_CUSTO_LEG_PATTERN_EQUIPPED},
		};

		/// <summary>
		/// Resolves dependencies, binds the signals that do not depend on loading, sets up the
		/// loading-dependent bindings, and starts the global play-time timer.
		/// </summary>
		public override void Start()
		{
			_userModel = GetModel<UserModel>();
			_navigationModel = GetModel<NavigationModel>();
			_applicationModel = GetModel<ApplicationModel>();
			_horsesModel = GetModel<HorsesModel>();
			_groomingModel = GetModel<GroomingModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_competitionModel = GetModel<CompetitionModel>();
			_passiveTrainingModel = GetModel<PassiveTrainingModel>();
			_trainerModel = GetModel<TrainersModel>();
			_currencyModel = GetModel<CurrencyModel>();
			_achievementModel = GetModel<AchievementModel>();
			_trophyModel = GetModel<TrophyModel>();
			_loadingModel = GetModel<LoadingModel>();
			_inventoryUIModel = GetModel<InventoryUIModel>();
			_playerModel = GetModel<PlayerModel>();
			_mapModel = GetModel<MapModel>();
			_questModel = GetDuplicate<QuestModel>(_applicationModel.sceneId);
			_videoRewardModel = GetModel<VideoRewardedModel>();
			_msdkSocialShareService = GetService<MSDKSocialShareService>();
			_giftBoxModel = GetModel<GiftBoxModel>();
			_visitingPaddockModel = GetModel<VisitingPaddockModel>();
			_wishListModel = GetModel<WishListModel>();
			_langModel = GetModel<LangModel>();
			_msdkPrimaryStoreService = GetService<MSDKPrimaryStoreService>();
			_cameraModel = GetModel<CameraModel>();
			_notificationService = GetService<NotificationService>();
			_facebookModel = GetModel<FacebookModel>();
			_timedPackModel = GetModel<TimedPackModel>();

			// The notification service may be absent. When present, a launch from a local
			// notification becomes a push-impact event of type 0.
			if (_notificationService != null)
			{
				_notificationService.launchedByNotification.Bind(LaunchedByLocalNotificationHandler);
			}

			// The start-session event is only wired up while the static flag is still false, so
			// later instances of the service do not resend it.
			if (!_startEventSent)
			{
				_userModel.initialized.Bind (UserModelInitialized);
			}

			// Opened and closed only toggle the flag that mutes pause and resume tracking; the
			// other three handlers send events.
			if (_videoRewardModel != null)
			{
				_videoRewardModel.videoRewardedOpened.Bind(VideoRewardedOpenedHandler);
				_videoRewardModel.videoRewardedClosed.Bind(VideoRewardedClosedHandler);
				_videoRewardModel.videoRewardGained.Bind(VideoRewardGainedHandler);
				_videoRewardModel.videoRewardedRequested.Bind(VideoRewardedRequestedHandler);
				_videoRewardModel.videoRewardedShowned.Bind(VideoRewardedShowedHandler);
			}

			if (_facebookModel != null)
			{
				// If Facebook is already connected, the handler runs now and sends a virality
				// event at once; otherwise the event is sent when the connected signal fires.
				if (_facebookModel.isConnected)
				{
					FacebookConnectedHandler(_facebookModel.isConnected);
				}
				else
				{
					_facebookModel.connected.Bind(FacebookConnectedHandler);
				}
			}

			//Wait object loaded
			if (_loadingModel.isLoading)
			{
				// While loading, OnLoadingEnded runs when allObjectLoaded fires and unbinds
				// itself. Otherwise it runs right away.
				_loadingModel.allObjectLoaded.Bind(OnLoadingEnded);
			}
			else
			{
				OnLoadingEnded(true);
			}

			//Initialize and start global play time
			_globalPlayTimeTimer = new Ownion.Type.Timer(GLOBAL_PLAY_TIME_TIMER_DURATION, true);
			// On each tick, elapsed play time is saved, but only once the user model is
			// initialized.
			_globalPlayTimeTimer.ticked.Bind(GlobalPlayerTimerTimerLoopedHandler);
			_globalPlayTimeTimer.Start();
			// Baseline for SaveSessionTime, which does nothing while this value is 0. If Time.time
			// is 0 here, nothing is saved until Resumed sets a new baseline.
			_inApplicationTime = Time.time;
		}
		/// <summary>
		/// Periodic play-time save. The isInitialized check keeps preferences from being written
		/// before the user is known.
		/// </summary>
		private void GlobalPlayerTimerTimerLoopedHandler (Ownion.Type.Timer timer)
		{
			if (_userModel.isInitialized)
				SaveSessionTime ();
		}

		/// <summary>
		/// On INITIALIZED, creates and starts a new looping position timer in the player's
		/// environment. OnLoadingEnded calls this directly as well as binding it, so a model that
		/// is already initialized also starts the timer.
		/// </summary>
		private void PlayerModelStateChanged(ModelState modelState)
		{
			if (modelState == ModelState.INITIALIZED)
			{
				_savePlayerPositionTimer = new Avocadow.AI.Core.Msa.Timer (PLAYER_POSITION_TIMER_DURATION, true, _playerModel.environment);
				_savePlayerPositionTimer.looped.Bind (SavePlayerPositionTimerLoopedHandler);
				_savePlayerPositionTimer.Start ();
			}
		}
		
		/// <summary>
		/// Second phase of Start. It runs once loading is done, because the bindings and baselines
		/// here read models that need their objects loaded.
		/// </summary>
		private void OnLoadingEnded(bool loaded)
		{
			// Unbinds only when bound, since the method may have been called directly rather than
			// through the signal.
			if (_loadingModel.allObjectLoaded.HasCallback(OnLoadingEnded))
				_loadingModel.allObjectLoaded.Unbind(OnLoadingEnded);

			// Takes the baselines that state-change and trophy tracking compare against. The
			// language step after this keeps the first two characters of the language particles,
			// lowercased, and Substring throws if that text is shorter than two characters.
			_currentApplicationState = _applicationModel.applicationState;
			_trophyCurrency = _trophyModel.trophyCurrency;

			//get Language
			_language = _langModel.GetLang().particles.ToString().Substring(0, 2).ToLower();

			// Picks which signals to bind. A visiting paddock tracks only grooming and paddock
			// visits. Otherwise a map that is not a competition gets the exploration, store and
			// quest handlers, and any map gets the shared handlers after that block.
			if(_visitingPaddockModel != null)
			{
				_groomingModel.horseFullyCleaned.Bind(HorseFullyCleanedHandler);
				_visitingPaddockModel.paddockVisited.Bind(PaddockVisitedHandler);
			}
			else if (_mapModel != null)
			{
				// Competition maps skip grooming, training, store, quest, collectible and sharing
				// tracking.
				if(!_mapModel.IsCurrentMapACompetition())
				{
					_groomingModel.horseFullyCleaned.Bind(HorseFullyCleanedHandler);
					_passiveTrainingModel.trainingStarted.Bind(TrainingStartedHandler);
					_inventoryUIModel.storeMainStateChanged.Bind(StoreMainStateChangedHandler);
					_inventoryUIModel.storeSubStateChanged.Bind(StoreSubStateChangedHandler);
					_inventoryModel.itemSelected.Bind(ItemSelectedHandler);
					_questModel.mainQuestActiveChanged.Bind(MainQuestChangedHandler);
					_msdkSocialShareService.stopSharing.Bind(StopSharingHandler);
					_timedPackModel.purchased.Bind(TimedPackPurchasedHandler);

					Dispatcher.BindCallback(HorseEvent.ADD_STAMP, StampAddedHandler);
					Dispatcher.BindCallback(CollectHiddenCollectibleEvent.COLLECT, HiddenCollectibleCollectedHandler);
					Dispatcher.BindCallback(CollectPuzzlePieceEvent.COLLECT_PIECE, PuzzlePieceCollectedHandler);
					Dispatcher.BindCallback(MapEvent.PLAY_CUTSCENE, CutScenePlayedHandler);
					Dispatcher.BindCallback(TeleportEvent.TELEPORT_TO_DESTINATION, TeleportedToDestinationHandler);
					Dispatcher.BindCallback(ActivityEvent.SET_VISIBLE_ACTIVITY, ActivityVisibilitySetHandler);
					Dispatcher.BindCallback(QuestEvent.TERMINATE_CHALLENGE, ChallengeCompletedHandler);

					Dispatcher.BindCallback(StoreEvent.BUY_ITEM, ItemBoughtHandler);
					Dispatcher.BindCallback(StoreEvent.BUY_CYCLIC_ITEM, CyclicItemBoughtHandler);

					// A plain C# event, so it is subscribed with += rather than Bind.
					ScreenshotManager.OnScreenshotTaken += ScreenshotTakenHandler;
					
					// A main quest that is already active would not raise mainQuestActiveChanged,
					// so the handler is called now to bind it and report its state.
					if(_questModel.mainQuestActive != null)
						MainQuestChangedHandler(true);

					// Makes every mapped tab and filter start the first store visit with a counter
					// of 0, so all of them appear in the store event.
					ResetStoreTrackingDictionaries();
				}

				// These bindings apply to every map, including competitions, but not to a visiting
				// paddock.
				_horsesModel.currentHorseChanged.Bind(CurrentHorseChangedHandler);
				_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
				_inventoryModel.itemAdded.Bind(ItemAddedHandler);
				_inventoryModel.itemRemoved.Bind(ItemRemovedHandler);
				_inventoryModel.completeSetAdded.Bind(CompleteSetAddedHandler);
				_inventoryModel.setStarted.Bind(SetStartedHandler);
				_inventoryModel.setDeleted.Bind(SetDeletedHandler);
				_currencyModel.currencyTransactionDone.Bind(CurrencyTransactionDoneHandler);
				_achievementModel.achievementUnlocked.Bind(AchievementUnlockedHandler);
				_playerModel.playerJumpStateChanged.Bind(IsJumpingChangedHandler);
				_giftBoxModel.sendGiftSucceeded.Bind(SendGiftSucceededHandler);
				_giftBoxModel.takeGiftSucceeded.Bind(TakeGiftSucceededHandler);
				_wishListModel.itemWished.Bind(ItemWishedHandler);
				// Two handlers listen for the same consumed signal: one sends the IAP event and
				// the other sends a real-money currency event.
				_msdkPrimaryStoreService.consumed.Bind(InAppConsumedHandler);
				_msdkPrimaryStoreService.consumed.Bind(RealCurrencySpentHandler);

				Dispatcher.BindCallback(CompetitionEvent.COMPLETE, CompetitionCompletedHandler);
				Dispatcher.BindCallback(UpdateMetricEvent.ADD, MetricUpdatedHandler);
				Dispatcher.BindCallback(UpdateMetricEvent.MODIFY_IF_GREATER, MetricUpdatedHandler);
				Dispatcher.BindCallback(PlayerEvent.START_WHEEDLE, WheedleStartedHandler);

				// Popup signals come from the PopupManager singleton: hiding the options popup
				// sends settings, and showing a buying confirmation in the store is counted.
				UIManager.PopupManager.instance.popupHidden.Bind(PopupHiddenHandler);
				UIManager.PopupManager.instance.popupShown.Bind(PopupShownHandler);
				

				// Starts timing ridden seconds if the game is already in IN_GAME, since no state
				// change will arrive to do it.
				if (_applicationModel.applicationState == ApplicationState.IN_GAME)
				{
					_inGameStateTime = Time.time;
				}

				// The horse may already be set by CurrentHorseChangedHandler, so the current horse
				// is fetched only when none is known.
				if (_currentHorse == null)
				{
					_currentHorse = _horsesModel.GetCurrentHorse();
				}
				
				// Player Position TimerManagement
				_playerModel.stateChanged.Bind (PlayerModelStateChanged);
				
				// Handles a player model that was initialized before the stateChanged binding
				// existed.
				PlayerModelStateChanged(_playerModel.state);
			}
		}

		/// <summary>
		/// Polls the MSDK status each frame until it reports success while the user model is set.
		/// It then registers the push-notification callback once and switches this service's
		/// updates off.
		/// </summary>
		public override void Update()
		{
			MSDK.msdk_Status status = MSDK.msdk_StatusInit();

            if (status == MSDK.msdk_Status.MSDK_SUCCESS && 
                !_msdkInitialized && 
				_userModel != null)
			{
                _msdkInitialized = true;
                MSDK.Notification_RegisterCallback(NotificationCallBackHandler);
				ChangeUpdateMode(ServiceUpdateMode.NONE);
			}
		}

		/// <summary>
		/// A launch by push notification becomes a push-impact event of type 1 carrying the
		/// notification index; the notification text is not used.
		/// </summary>
		private void NotificationCallBackHandler(string notification, int index)
		{
			LaunchedByPushNotificationHandler(index);
		}

		public override void Stop()
		{
		}

		/// <summary>
		/// Skipped while a rewarded video plays. Otherwise it sends a start session, which reports
		/// and clears the saved play time, and restarts in-game timing. It also zeroes ridden time
		/// and moves the play-time baseline to now, so the time spent paused is not counted.
		/// </summary>
		public override void Resumed()
		{
			if (_videoRewardedIsPlaying)
				return;
			
			if(_userModel != null && _userModel.isInitialized)
				SendStartSessionEvent();

			if(_currentApplicationState == ApplicationState.IN_GAME)
				_inGameStateTime = Time.time;

			_horseSessionRiddenTime = 0;

			// Reset the timer on app resumed;
			_inApplicationTime = Time.time;
		}

		/// <summary>
		/// Order matters here. Ridden seconds are added before SendRodeHorseEvent reads and resets
		/// them, and the distance baseline is moved only after the rode event has used the old one.
		/// Play time is then saved for the next start session.
		/// </summary>
		public override void Paused()
		{
			if (_videoRewardedIsPlaying)
			{
				// During a rewarded video only the base pause runs, so no session end or ride
				// event is sent.
				base.Paused ();
				return;
			}

			if (_currentApplicationState == ApplicationState.IN_GAME)
			{
				_horseSessionRiddenTime += (int)(Time.time - _inGameStateTime);
			}
			if (_applicationModel != null && _userModel != null)
				SendEndSessionEvent();

			if(_currentHorse != null)
			{
				SendRodeHorseEvent(_currentHorse);
				_horseSessionInitialDistance = (int)_currentHorse.ranDistance;
			}
			if(_userModel != null && _userModel.isInitialized)
				SaveSessionTime();
			
			base.Paused();
		}

		/// <summary>
		/// Compares the new state with the previous one to close the states being left. For
		/// example, going from STORE to IN_GAME sends the store and item-flag events, restarts
		/// in-game timing and fetches the horse if none is known.
		/// </summary>
		private void ApplicationStateChangedHandler(ApplicationState state)
		{
			if(state != ApplicationState.PADDOCK && _currentApplicationState == ApplicationState.PADDOCK)
			{
				SendPaddockStableEvent();
			}
			
			if(state != ApplicationState.CUSTOMIZATION && _currentApplicationState == ApplicationState.CUSTOMIZATION)
			{
				SendCustomizationEquippedEvent();
			}
			
			if (state == ApplicationState.STORE)
			{
			  // Entry time into the store; SendStoreEvent reports the whole seconds since then.
			  _storeTime = Time.time;
			}
			
			if(state != ApplicationState.STORE && _currentApplicationState == ApplicationState.STORE)
			{
				// The store event is sent before the item-flag event, and each clears its own
				// counters.
				SendStoreEvent();
				SendStoreItemFlagEvent();
			}
			
			if(state == ApplicationState.IN_GAME)
			{
				_inGameStateTime = Time.time;

				if (_currentHorse == null)
				{
				  _currentHorse = _horsesModel.GetCurrentHorse();
				}
			}
			
			// Leaving IN_GAME adds the whole seconds since entry: entering at 10.4 and leaving at
			// 75.9 adds (int)65.5, which is 65.
			if (state != ApplicationState.IN_GAME && _currentApplicationState == ApplicationState.IN_GAME)
			{
				_horseSessionRiddenTime += (int)(Time.time - _inGameStateTime);
			}
		
			// Store the last state;
			_currentApplicationState = _applicationModel.applicationState;
		}

		/// <summary>
		/// Sends a ridden event for the new horse and a rode event for the previous one, then takes
		/// the new horse's distance as the baseline. If the old horse's ranDistance is 1500 and the
		/// baseline was 1200, the rode event reports 300.
		/// </summary>
		private void CurrentHorseChangedHandler(Horse horse)
		{
			SendRiddenHorseEvent(horse);
			if (_currentHorse != null)
				SendRodeHorseEvent(_currentHorse);
			_currentHorse = horse;
			_horseSessionInitialDistance = (int)_currentHorse.ranDistance;
		}
		
		/// <summary>
		/// Only horse and rider items send a customisation event, with the source passed along as
		/// the origin id.
		/// </summary>
		private void ItemAddedHandler (Avocadow.Type.Tuple<uint, SourceType> itemTuple)
		{
			Item item = _inventoryModel.GetItemById (itemTuple.v0);
			if (item.mainCategory == ItemMainCategoryType.HORSE_ITEM || item.mainCategory == ItemMainCategoryType.RIDER_ITEM)
			{
				SendCustomisationEvent(item, itemTuple.v1);
			}
		}

		/// <summary>
		/// Hidden collectibles are reported with collectible id 0 and the last collected index; the
		/// puzzle id is -1 because it does not apply.
		/// </summary>
		private void HiddenCollectibleCollectedHandler(IEvent evt)
		{
			CollectHiddenCollectibleEvent collectEvt = (CollectHiddenCollectibleEvent)evt;
			SendCollectibleEvent (0, collectEvt.hiddenCollectible.GetLastCollected(), -1);
		}
		
		/// <summary>
		/// Puzzle pieces are reported with collectible id 1 and the piece uid; the hidden
		/// collectible id is -1.
		/// </summary>
		private void PuzzlePieceCollectedHandler(IEvent evt)
		{
			CollectPuzzlePieceEvent collectEvt = (CollectPuzzlePieceEvent)evt;
			SendCollectibleEvent (1, -1, (int)collectEvt.puzzlePiece.uid);
		}

		/// <summary>
		/// Adds the time since the baseline to the stored total, then moves the baseline to now so
		/// the next save does not count it again. With a stored 100, a baseline of 40 and Time.time
		/// 60, it stores 120 and the baseline becomes 60.
		/// </summary>
		private void SaveSessionTime()
		{
			//Save the played time in the device
			if (_inApplicationTime != 0)
			{
				float savedTime = MSDKGamePreferences.GetFloat (TrackingConstants.SAVE_SESSION_TIME, 0f);
				MSDKGamePreferences.SetFloat (TrackingConstants.SAVE_SESSION_TIME, (savedTime + (Time.time - _inApplicationTime)));
				_inApplicationTime = Time.time;
			}
		}

		/// <summary>
		/// Reads the stored play time and sets it back to zero, so each start session reports only
		/// the time saved since the previous report. Fractions are truncated, so 119.8 becomes 119.
		/// </summary>
		int GetLastSessionTime()
		{
			float sessionTime = MSDKGamePreferences.GetFloat(TrackingConstants.SAVE_SESSION_TIME, 0f);
			MSDKGamePreferences.SetFloat(TrackingConstants.SAVE_SESSION_TIME, 0);
			return (int)sessionTime;
		}

		/// <summary>
		/// Moves the stateChanged binding from the previous main quest to the active one and
		/// reports its current state right away. The argument is ignored, and nothing happens when
		/// no main quest is active.
		/// </summary>
		private void MainQuestChangedHandler(bool changed)
		{
			if (_questModel.mainQuestActive != null)
			{    
				if(_currentQuest != null)
				    _currentQuest.stateChanged.Unbind(QuestStateChangedHandler);
				
				_questModel.mainQuestActive.stateChanged.Bind (QuestStateChangedHandler);
				_currentQuest = _questModel.mainQuestActive;
				
				QuestStateChangedHandler(_currentQuest.state);
			}
		}

		/// <summary>
		/// Sets every mapped tab and filter counter to 0 without removing any other keys, so every
		/// mapped entry is reported even if it was never opened.
		/// </summary>
		private void ResetStoreTrackingDictionaries()
		{
			foreach (KeyValuePair<InventoryUIMainState, string> pair in _inventoryUIMainStateToTrackingId)
			{
				_inventoryUIMainStates[pair.Key] = 0;
			}

			foreach (KeyValuePair<InventoryUISubState, string> pair in _inventoryUISubStateToTrackingId)
			{
				_inventoryUISubStates[pair.Key] = 0;
			}
		}

		private void HorseFullyCleanedHandler(bool cleaned)
		{
			_horseGroomedCount++;
		}

		private void WheedleStartedHandler(IEvent evt)
		{
			_horseSessionStrokeCount++;
		}

		/// <summary>
		/// Counts one opening of a tab; a tab missing from the dictionary is added with a count of
		/// 1.
		/// </summary>
		private void StoreMainStateChangedHandler(InventoryUIMainState inventoryUIMainState)
		{
			if (!_inventoryUIMainStates.ContainsKey(inventoryUIMainState))
			{
				_inventoryUIMainStates.Add(inventoryUIMainState, 1);
			}
			else
			{
				_inventoryUIMainStates[inventoryUIMainState]++;
			}
		}

		/// <summary>
		/// Counts one opening of a filter, in the same way as tabs.
		/// </summary>
		private void StoreSubStateChangedHandler(InventoryUISubState inventoryUISubState)
		{
			if (!_inventoryUISubStates.ContainsKey(inventoryUISubState))
			{
				_inventoryUISubStates.Add(inventoryUISubState, 1);
			}
			else
			{
				_inventoryUISubStates[inventoryUISubState]++;
			}
		}

		/// <summary>
		/// Only the JUMP state counts, so other jump-state changes do not add to the jump count.
		/// </summary>
		private void IsJumpingChangedHandler(PlayerJumpStateEnum state)
		{
			if (state == PlayerJumpStateEnum.JUMP)
			{
				_horseSessionJumpCount++;
			}
		}

		/// <summary>
		/// Sends a trophy event only when trophy currency has moved away from the baseline, so
		/// metric updates that grant no trophies send nothing.
		/// </summary>
		private void MetricUpdatedHandler(Ownion.Event.IEvent evt)
		{
			Prisaro.Event.UpdateMetricEvent updateMetricEvent = (Prisaro.Event.UpdateMetricEvent)evt;
			if (_trophyModel.trophyCurrency != _trophyCurrency)
				SendTrophyEvent(updateMetricEvent);
		}
		
		/// <summary>
		/// Counts selections of each valid item id during the store visit; SendStoreItemFlagEvent
		/// later reports the items selected more than once.
		/// </summary>
		private void ItemSelectedHandler(IdentifierWrapper itemIdWrapper)
		{
			if (itemIdWrapper.isValid)
			{
				if (_storeItemFlags.ContainsKey(itemIdWrapper.id))
				{
					_storeItemFlags[itemIdWrapper.id]++;
				}
				else
				{
					_storeItemFlags[itemIdWrapper.id] = 1;
				}
			}
		}

		/// <summary>
		/// Adds player id, zone, story quest id and local time to the event. SendEvent calls it for
		/// every event, so no event may add these keys itself, because Dictionary.Add would throw
		/// on the duplicate. The time format ends in the UTC offset, such as +02:00.
		/// </summary>
		public void AddBasicEventParameters(string trackingId)
		{
			AddParameter(trackingId, TrackingConstants.KEY_PLAYER_ID, _userModel.playerId);
			AddParameter(trackingId, TrackingConstants.KEY_ZONE_ID, _applicationModel.sceneId);
			AddParameter(trackingId, TrackingConstants.KEY_QUEST_ID, _userModel.storyQuestId);
			AddParameter(trackingId, TrackingConstants.KEY_USER_LOCAL_TIME, DateTime.Now.ToString ("yyyy-MM-ddTHH\\:mm\\:sszzz"));
		}

		/// <summary>
		/// Sends the first start-session event once the user model is initialized. The static flag
		/// stops later calls from sending it again.
		/// </summary>
		private void UserModelInitialized(bool initialized)
		{
			if (!_startEventSent)
			{
				SendStartSessionEvent();
				_startEventSent = true;
			}
		}

		/// <summary>
		/// Builds and sends the start-session event. The connection type is 0 on carrier data and 1
		/// in every other case, including no connection. The silent-login flag is 1 only when none
		/// of the three social networks is connected.
		/// </summary>
		public void SendStartSessionEvent()
		{
			int connectionType = (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) ? 0 : 1;
			AddParameter(TrackingConstants.ID_START_SESSION, TrackingConstants.KEY_CONNECTION_TYPE_ID, connectionType);
			 
			AddParameter(TrackingConstants.ID_START_SESSION, TrackingConstants.KEY_GAME_LANGUAGE, _language);

			// Calling GetLastSessionTime clears the saved time, so the time is reported once only.
			AddParameter(TrackingConstants.ID_START_SESSION, TrackingConstants.KEY_GLOBAL_PLAYTIME, GetLastSessionTime());
			AddParameter(TrackingConstants.ID_START_SESSION, TrackingConstants.KEY_OPERATING_SYSTEM, SystemInfo.operatingSystem.ToString());
			AddParameter(TrackingConstants.ID_START_SESSION, TrackingConstants.KEY_USER_COUNTRY, MSDK.DeviceCountryCode());

            int isFacebookLogged = MSDK.SocialConnection_IsConnected(MSDK.msdk_NetworkId.MSDK_NID_FACEBOOK) == MSDK.MSDK_TRUE ? 1 : 0;
            int isGoogleLogged = MSDK.SocialConnection_IsConnected(MSDK.msdk_NetworkId.MSDK_NID_GOOGLE) == MSDK.MSDK_TRUE ? 1 : 0;
            int isGameCenterLogged = MSDK.SocialConnection_IsConnected(MSDK.msdk_NetworkId.MSDK_NID_GAMECENTER) == MSDK.MSDK_TRUE ? 1 : 0;
            int isSilentLogged = (isFacebookLogged == 0 && isGoogleLogged == 0 && isGameCenterLogged == 0) ? 1 : 0;
			AddParameter(TrackingConstants.ID_START_SESSION, TrackingConstants.KEY_FACEBOOK_IS_LOGGED, isFacebookLogged);
			AddParameter(TrackingConstants.ID_START_SESSION, TrackingConstants.KEY_GOOGLE_PLAY_IS_LOGGED, isGoogleLogged);
			AddParameter(TrackingConstants.ID_START_SESSION, TrackingConstants.KEY_GAME_CENTER_IS_LOGGED, isGameCenterLogged);
			AddParameter(TrackingConstants.ID_START_SESSION, TrackingConstants.KEY_SILENT_IS_LOGGED, isSilentLogged);
			AddParameter(TrackingConstants.ID_START_SESSION, TrackingConstants.KEY_DEVICE_MODEL, SystemInfo.deviceModel);
			
			// The version is loaded once and cached for later sessions.
			if (_currentVersion == String.Empty)
		    {
			    _currentVersion = BundleIdentifierParser.Load(true);
			}
			
		    AddParameter(TrackingConstants.ID_START_SESSION, TrackingConstants.KEY_GAME_VERSION, _currentVersion);

			SendEvent (TrackingConstants.ID_START_SESSION);
		}

		private void LaunchedByPushNotificationHandler (int index)
		{
		    SentPushImpactEvent(1, index);
		}
		
		private void LaunchedByLocalNotificationHandler(int index)
		{
			SentPushImpactEvent(0, index);
		}

		/// <summary>
		/// Type 0 is a local notification and type 1 is a push notification; the index identifies
		/// the notification.
		/// </summary>
		private void SentPushImpactEvent(int type, int index)
		{
			AddParameter(TrackingConstants.ID_PUSH_IMPACT, TrackingConstants.KEY_NOTIFICATION_TYPE, type);
		    AddParameter(TrackingConstants.ID_PUSH_IMPACT, TrackingConstants.KEY_NOTIFICATION_ID, index);
			SendEvent(TrackingConstants.ID_PUSH_IMPACT);
		}
		
		/// <summary>
		/// Reports the current objective type as the phase, or -1 when there is no navigation model
		/// or no objective, along with the application state.
		/// </summary>
		public void SendEndSessionEvent()
		{
			int currentPhaseId = -1;
			if (_navigationModel != null && _navigationModel.CurrentObjective() != null)
			{
				currentPhaseId = (int)_navigationModel.CurrentObjective().type;
			}
			
			AddParameter(TrackingConstants.ID_END_SESSION, TrackingConstants.KEY_CURRENT_PHASE_ID, currentPhaseId);
			AddParameter(TrackingConstants.ID_END_SESSION, TrackingConstants.KEY_CURRENT_APPLICATION_STATE_ID, (int)_applicationModel.applicationState);
			SendEvent (TrackingConstants.ID_END_SESSION);
		}

		/// <summary>
		/// Sends the IAP event for a consumed store transaction. Currency, price, transaction id
		/// and object id are only filled when the transaction has a product; otherwise the object
		/// id stays -1.
		/// </summary>
		public void InAppConsumedHandler (InventoryTransaction inventoryTransaction)
		{
			int connectionType = (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) ? 0 : 1;
			int objectId = -1;
			
			AddParameter(TrackingConstants.ID_IAP, TrackingConstants.KEY_CONNECTION_TYPE_ID, connectionType);
			AddParameter(TrackingConstants.ID_IAP, TrackingConstants.KEY_CURRENT_PHASE_ID, _navigationModel.CurrentObjective() != null ? (int)_navigationModel.CurrentObjective().type : -1);
			AddParameter(TrackingConstants.ID_IAP, TrackingConstants.KEY_CURRENT_APPLICATION_STATE_ID, (int)_applicationModel.applicationState);
			
			if (inventoryTransaction.product != null)
			{
				AddParameter(TrackingConstants.ID_IAP, TrackingConstants.KEY_MONEY_CURRENCY , inventoryTransaction.currency);
				AddParameter(TrackingConstants.ID_IAP, TrackingConstants.KEY_MONEY_IAP , inventoryTransaction.price);
				AddParameter(TrackingConstants.ID_IAP, TrackingConstants.KEY_TRANSACTION_ID, inventoryTransaction.id); // for customerSupport in case of problem this might be a number to remotely find the transaction
				
				// Maps the store product identifier to the game item whose id is sent as the
				// object id.
				var item = MSDKPrimaryStoreService.GetPrimaryStoreItem(inventoryTransaction.product.product.m_productIdentifier, true);
				objectId = (int)item.item.itemId;
			}
			
			AddParameter(TrackingConstants.ID_IAP, TrackingConstants.KEY_OBJECT_ID, objectId);
			SendEvent (TrackingConstants.ID_IAP);
		}

		public void SendCustomerSupportEvent()
		{
			SendEvent (TrackingConstants.ID_CUSTOMER_SUPPORT);
		}

		/// <summary>
		/// Reports the horse count and the cleanings since the last report, then resets the
		/// cleaning counter.
		/// </summary>
		private void SendPaddockStableEvent()
		{
			AddParameter(TrackingConstants.ID_PADDOCK_STABLES, TrackingConstants.KEY_HORSE_QTY, _horsesModel.GetHorsesCount());
			AddParameter(TrackingConstants.ID_PADDOCK_STABLES, TrackingConstants.KEY_GROOMING, _horseGroomedCount);
			_horseGroomedCount = 0;

			SendEvent (TrackingConstants.ID_PADDOCK_STABLES);
		}

		/// <summary>
		/// Describes the newly selected horse's stats. The tier is sent as tier + 1, so a stored
		/// tier of 0 is reported as 1.
		/// </summary>
		private void SendRiddenHorseEvent(Horse horse)
		{
			AddParameter(TrackingConstants.ID_RIDDEN_HORSE, TrackingConstants.KEY_HORSE_ID, (int)horse.id);
			AddParameter(TrackingConstants.ID_RIDDEN_HORSE, TrackingConstants.KEY_HORSE_SPEED_STAT, horse.speed);
			AddParameter(TrackingConstants.ID_RIDDEN_HORSE, TrackingConstants.KEY_HORSE_JUMP_STAT, horse.jump);
			AddParameter(TrackingConstants.ID_RIDDEN_HORSE, TrackingConstants.KEY_HORSE_STAMINA_STAT, horse.stamina);
			AddParameter(TrackingConstants.ID_RIDDEN_HORSE, TrackingConstants.KEY_HORSE_PERSONALITY_STAMPS, horse.stampMask);
			AddParameter(TrackingConstants.ID_RIDDEN_HORSE, TrackingConstants.KEY_HORSE_TIER, horse.tier + 1);
			
			SendEvent (TrackingConstants.ID_RIDDEN_HORSE);
		}

		/// <summary>
		/// Reports the ride session: the distance since the baseline plus the jump, time and stroke
		/// counters. These are added before being reset, so the event carries the old values and
		/// the next horse starts from zero.
		/// </summary>
		private void SendRodeHorseEvent(Horse horse)
		{
			AddParameter(TrackingConstants.ID_RODE_HORSE, TrackingConstants.KEY_HORSE_DISTANCE, (int)horse.ranDistance - _horseSessionInitialDistance);
			AddParameter(TrackingConstants.ID_RODE_HORSE, TrackingConstants.KEY_HORSE_JUMP, _horseSessionJumpCount);
			AddParameter(TrackingConstants.ID_RODE_HORSE, TrackingConstants.KEY_HORSE_CONFIDENCE, horse.confidence);
			AddParameter(TrackingConstants.ID_RODE_HORSE, TrackingConstants.KEY_RIDDEN_TIME, _horseSessionRiddenTime);
			AddParameter(TrackingConstants.ID_RODE_HORSE, TrackingConstants.KEY_HORSE_STROKE, _horseSessionStrokeCount);
			
			_horseSessionJumpCount = 0;
			_horseSessionRiddenTime = 0;
			_horseSessionStrokeCount = 0;

			SendEvent (TrackingConstants.ID_RODE_HORSE);
		}

		/// <summary>
		/// Reports the id of the personality stamp added to a horse.
		/// </summary>
		private void StampAddedHandler(IEvent evt)
		{
			HorseEvent horseEvt = (HorseEvent)evt;
			int stampId = (int)horseEvt.stamp;
			AddParameter(TrackingConstants.ID_NEW_PERSONALITY_STAMP, TrackingConstants.KEY_PERSONALITY_STAMP_ID, stampId);
			SendEvent(TrackingConstants.ID_NEW_PERSONALITY_STAMP);
		}

		/// <summary>
		/// Reports a newly added customisation item with its origin and the set it belongs to.
		/// </summary>
		private void SendCustomisationEvent(Item item, SourceType source)
		{
			AddParameter(TrackingConstants.ID_CUSTOMIZATION, TrackingConstants.KEY_CUSTO_ITEM_ID, (int)item.uniqueId);
			AddParameter(TrackingConstants.ID_CUSTOMIZATION, TrackingConstants.KEY_CUSTO_ITEM_ORIGIN_ID, (int)source);
			AddParameter(TrackingConstants.ID_CUSTOMIZATION, TrackingConstants.KEY_CUSTO_SET_ID, item.setId);

			SendEvent (TrackingConstants.ID_CUSTOMIZATION);
		}

		/// <summary>
		/// Reports every equipped rider item and current-horse item whose subcategory is mapped,
		/// one key per subcategory. It needs _currentHorse to be set, and a mapped subcategory may
		/// appear only once among these items because Dictionary.Add throws on a repeated key.
		/// </summary>
		private void SendCustomizationEquippedEvent()
		{
			List<Item> itemsList = _inventoryModel.GetEquippedItems(InventoryModel.RIDER_OWNER_ID);
			itemsList.AddRange(_inventoryModel.GetEquippedItems(_currentHorse.id));

			for (int index = 0; index < itemsList.Count; index++)
			{
				Item item = itemsList[index];
				if (_itemSubCategoryTypeToTrackingId.ContainsKey(item.subCategory))
				{
					AddParameter(TrackingConstants.ID_CUSTOMIZATION_EQUIPPED, _itemSubCategoryTypeToTrackingId[item.subCategory], (int)item.uniqueId);
				}
			}

			SendEvent (TrackingConstants.ID_CUSTOMIZATION_EQUIPPED);
		}

		/// <summary>
		/// The set-completion, set-started and set-deleted handlers below each send the set id
		/// under their own event id.
		/// </summary>
		private void CompleteSetAddedHandler(int completeSetId)
		{
			AddParameter(TrackingConstants.ID_SET_COMPLETION, TrackingConstants.KEY_SET_ID, completeSetId);
			SendEvent (TrackingConstants.ID_SET_COMPLETION);
		}
		
		private void SetStartedHandler(int completeSetId)
		{
			AddParameter(TrackingConstants.ID_SET_IN_PROGRESS, TrackingConstants.KEY_SET_ID, completeSetId);
			SendEvent (TrackingConstants.ID_SET_IN_PROGRESS);
		}
		
		private void SetDeletedHandler(int completeSetId)
		{
			AddParameter(TrackingConstants.ID_SET_DELETED, TrackingConstants.KEY_SET_ID, completeSetId);
			SendEvent (TrackingConstants.ID_SET_DELETED);
		}

		/// <summary>
		/// Only successful shares are reported. The connecting type is 0 here, as opposed to 1 for
		/// a Facebook connection.
		/// </summary>
		private void StopSharingHandler(Prisaro.Type.ShareResponse shareResponse)
		{
			if(shareResponse.success)
			{
				AddParameter(TrackingConstants.ID_VIRALITY, TrackingConstants.KEY_CURRENT_PHASE_ID, (int) _navigationModel.CurrentObjective().type);			
				AddParameter(TrackingConstants.ID_VIRALITY, TrackingConstants.KEY_CURRENT_APPLICATION_STATE_ID, (int) _applicationModel.applicationState);
				AddParameter(TrackingConstants.ID_VIRALITY, TrackingConstants.KEY_SHARING_TYPE, (int) shareResponse.shareType);
				AddParameter(TrackingConstants.ID_VIRALITY, TrackingConstants.KEY_CONNECTING_TYPE, 0); // 0: sharing without connection 1: sharing with connection
				SendEvent (TrackingConstants.ID_VIRALITY);
			}
		}

		/// <summary>
		/// Reports a Facebook connection as a virality event with sharing type 0 and connecting
		/// type 1. Phase and state fall back to -1 when the models are missing or navigation is not
		/// initialized yet.
		/// </summary>
		private void FacebookConnectedHandler(bool connected)
		{
			if(connected)
			{
				int phase = -1;
				int applicationState = -1;

				if (_navigationModel != null)
				{
					if(_navigationModel.state == ModelState.INITIALIZED)
					{
						Objective objective = _navigationModel.CurrentObjective();
					
						if(objective != null)
							phase = (int)_navigationModel.CurrentObjective().type;
					}
				}

				if(_applicationModel != null)
				{
					applicationState = (int) _applicationModel.applicationState;
				}

				AddParameter(TrackingConstants.ID_VIRALITY, TrackingConstants.KEY_CURRENT_PHASE_ID, phase);
				AddParameter(TrackingConstants.ID_VIRALITY, TrackingConstants.KEY_CURRENT_APPLICATION_STATE_ID, applicationState);
				AddParameter(TrackingConstants.ID_VIRALITY, TrackingConstants.KEY_SHARING_TYPE, 0);
				AddParameter(TrackingConstants.ID_VIRALITY, TrackingConstants.KEY_CONNECTING_TYPE, 1); // 0: sharing without connection 1: sharing with connection
				SendEvent (TrackingConstants.ID_VIRALITY);
			}
		}

		/// <summary>
		/// Reports a finished challenge. A timer-based challenge sends its score as seconds (a
		/// score of 45230 gives 45.23) and a score of -1. Otherwise the time is -1 and the raw
		/// score is sent. The reward is taken at index stars - 1, so 2 stars gives
		/// itemsIdRewards[1], and 0 stars gives -1.
		/// </summary>
		private void ChallengeCompletedHandler(IEvent evt)
		{
			QuestEvent questEvent = (QuestEvent)evt;
			AbstractChallenge challenge = (AbstractChallenge)questEvent.quest;
			 
			AddParameter(TrackingConstants.ID_CHALLENGES, TrackingConstants.KEY_CHALLENGE_RESULT, questEvent.success? 1 : 0);
			AddParameter(TrackingConstants.ID_CHALLENGES, TrackingConstants.KEY_CHALLENGE_ID, questEvent.quest.uid);
			AddParameter(TrackingConstants.ID_CHALLENGES, TrackingConstants.KEY_CHALLENGE_DIFFICULTY, (int) challenge.difficulty);
			AddParameter(TrackingConstants.ID_CHALLENGES, TrackingConstants.KEY_CHALLENGE_TIME, challenge.timerBased? questEvent.score/1000f : -1);
			AddParameter(TrackingConstants.ID_CHALLENGES, TrackingConstants.KEY_CHALLENGE_SCORE, !challenge.timerBased? questEvent.score : -1);

			int starsEarned = challenge.GetLastScoreStar();
			AddParameter(TrackingConstants.ID_CHALLENGES, TrackingConstants.KEY_CHALLENGE_STARS, starsEarned);

			AddParameter(TrackingConstants.ID_CHALLENGES, TrackingConstants.KEY_CHALLENGE_REWARD_ID, starsEarned != 0? challenge.itemsIdRewards[challenge.GetLastScoreStar()-1] : -1);
			
			SendEvent (TrackingConstants.ID_CHALLENGES);
		}

		/// <summary>
		/// Reports a finished competition. The time is divided by 1000, and starsEarned is used as
		/// a zero-based index where -1 means no star. For example, 2 is reported as 3 stars with
		/// reward itemIdRewards[2], and -1 is reported as 0 stars with reward -1.
		/// </summary>
		private void CompetitionCompletedHandler(IEvent evt)
		{
			CompetitionEvent competitionEvent = (CompetitionEvent)evt;
			Competition competition = _competitionModel.competitions[competitionEvent.competitionId];
			
			AddParameter(TrackingConstants.ID_COMPETITIONS, TrackingConstants.KEY_COMPETITION_ID, competitionEvent.competitionId);
			AddParameter(TrackingConstants.ID_COMPETITIONS, TrackingConstants.KEY_COMPETITION_DIFFICULTY, (int) competition.difficulty);
			AddParameter(TrackingConstants.ID_COMPETITIONS, TrackingConstants.KEY_COMPETITION_SPECIAL, competition.unlockHardCurrency > 0? 1 : 0);
			AddParameter(TrackingConstants.ID_COMPETITIONS, TrackingConstants.KEY_COMPETITION_TIME, competitionEvent.time/1000f);

			int starsEarned = competition.GetLastScoreStar();

			AddParameter(TrackingConstants.ID_COMPETITIONS, TrackingConstants.KEY_COMPETITION_STARS, starsEarned + 1);
			AddParameter(TrackingConstants.ID_COMPETITIONS, TrackingConstants.KEY_COMPETITION_REWARD_ID, starsEarned != -1? competition.itemIdRewards[starsEarned] : -1);
			
			SendEvent (TrackingConstants.ID_COMPETITIONS);
		}

		private void ScreenshotTakenHandler(Texture2D texture2D)
		{
			// Photo type is 0 when the active camera id is 10 and 1 for any other camera.
			AddParameter(TrackingConstants.ID_PHOTO_MODE, TrackingConstants.KEY_PHOTO_TYPE_ID, _cameraModel.activeCameraId == 10u? 0 : 1);
			SendEvent (TrackingConstants.ID_PHOTO_MODE);
		}

		/// <summary>
		/// Counts buying confirmations only while the application state is STORE.
		/// </summary>
		private void PopupShownHandler(int popupId)
		{
			if (popupId == (int)PopUpNames.BUYING_CONFIRMATION && _applicationModel.applicationState == ApplicationState.STORE)
			{
				_buyConfirmationShownCount++;
			}
		}

		/// <summary>
		/// Reports each mapped tab and filter counter, the purchase and confirmation counts, and
		/// the whole seconds spent in the store. It then resets all of them before sending, which
		/// is possible because their values were already added. Entering at 30.5 and leaving at
		/// 95.2 reports 64 seconds.
		/// </summary>
		private void SendStoreEvent()
		{

			foreach (KeyValuePair<InventoryUIMainState, int> pair in _inventoryUIMainStates)
			{
				if (_inventoryUIMainStateToTrackingId.ContainsKey(pair.Key))
				{
					AddParameter(TrackingConstants.ID_STORE, _inventoryUIMainStateToTrackingId[pair.Key], pair.Value);
				}
			}

			foreach (KeyValuePair<InventoryUISubState, int> pair in _inventoryUISubStates)
			{
				if (_inventoryUISubStateToTrackingId.ContainsKey(pair.Key))
				{
					AddParameter(TrackingConstants.ID_STORE, _inventoryUISubStateToTrackingId[pair.Key], pair.Value);
				}
			}

			AddParameter(TrackingConstants.ID_STORE, TrackingConstants.KEY_STORE_PURCHASE_NB, _purchaseCount);
			AddParameter(TrackingConstants.ID_STORE, TrackingConstants.KEY_STORE_PURCHASE_POPUP, _buyConfirmationShownCount);
			AddParameter(TrackingConstants.ID_STORE, TrackingConstants.KEY_STORE_GLOBAL_STORE_TIME, (int)(Time.time - _storeTime));

			_storeTime = 0;
			_purchaseCount = 0;
			_buyConfirmationShownCount = 0;
			ResetStoreTrackingDictionaries ();

			SendEvent (TrackingConstants.ID_STORE);
		}

		/// <summary>
		/// Sends one event for each item selected more than once, then clears all counts. An item
		/// selected 3 times sends its id and 3, and an item selected once sends nothing.
		/// </summary>
		private void SendStoreItemFlagEvent()
		{
			foreach (KeyValuePair<uint, int> pair in _storeItemFlags)
			{
				if (pair.Value > 1)
				{
					// The key is a uint, which C# converts implicitly to float but not to int, so
					// the float overload of AddParameter is the one called here.
					AddParameter(TrackingConstants.ID_STORE_ITEM_FLAG, TrackingConstants.KEY_STORE_ITEM_FLAG_ID, pair.Key);
					AddParameter(TrackingConstants.ID_STORE_ITEM_FLAG, TrackingConstants.KEY_STORE_ITEM_FLAG_COUNT, pair.Value);
					SendEvent (TrackingConstants.ID_STORE_ITEM_FLAG);
				}
			}

			_storeItemFlags.Clear();
		}

		/// <summary>
		/// Counts one purchase for each buy event but sends one bought-item event per item.
		/// isOnsaleList is read at the same index as items, so it must be at least as long.
		/// </summary>
		private void ItemBoughtHandler(IEvent evt)
		{
			_purchaseCount++;

			Prisaro.Event.PlayerItemEvent playerItemEvent = (Prisaro.Event.PlayerItemEvent)evt;

			for (int i = 0; i < playerItemEvent.items.Count; i++)
			{
				AddParameter (TrackingConstants.ID_STORE_BOUGHT_ITEM, TrackingConstants.KEY_ITEM_ID, (int)playerItemEvent.items[i]);
				AddParameter (TrackingConstants.ID_STORE_BOUGHT_ITEM, TrackingConstants.KEY_ITEM_IS_ON_SALE, playerItemEvent.isOnsaleList[i]? 1 : 0);
				AddParameter (TrackingConstants.ID_STORE_BOUGHT_ITEM, TrackingConstants.KEY_ITEM_IS_ON_CYCLIC_SHOP, 0);

				SendEvent(TrackingConstants.ID_STORE_BOUGHT_ITEM);
			}
		}

		/// <summary>
		/// A cyclic-shop purchase is always reported as on sale and from the cyclic shop, and it
		/// does not add to the store purchase count.
		/// </summary>
		private void CyclicItemBoughtHandler(IEvent evt)
		{
			Prisaro.Event.StoreEvent playerItemEvent = (Prisaro.Event.StoreEvent)evt;

			AddParameter (TrackingConstants.ID_STORE_BOUGHT_ITEM, TrackingConstants.KEY_ITEM_ID, (int)playerItemEvent.itemId);
			AddParameter (TrackingConstants.ID_STORE_BOUGHT_ITEM, TrackingConstants.KEY_ITEM_IS_ON_SALE, 1);
			AddParameter (TrackingConstants.ID_STORE_BOUGHT_ITEM, TrackingConstants.KEY_ITEM_IS_ON_CYCLIC_SHOP, 1);

			SendEvent(TrackingConstants.ID_STORE_BOUGHT_ITEM);
		}

		private void SendGiftSucceededHandler(Prisaro.Type.GiftResponse giftResponse)
		{
			AddParameter (TrackingConstants.ID_GIFT_SENT, TrackingConstants.KEY_GIFT_GIVEN_ID, giftResponse.giftId);
			AddParameter (TrackingConstants.ID_GIFT_SENT, TrackingConstants.KEY_RECEIVER_ID, giftResponse.otherUserId);
			
			SendEvent(TrackingConstants.ID_GIFT_SENT);
		}

		private void TakeGiftSucceededHandler(Prisaro.Type.GiftResponse giftResponse)
		{
			AddParameter (TrackingConstants.ID_GIFT_RECEIVED, TrackingConstants.KEY_GIFT_RECEIVED_ID, giftResponse.giftId);
			AddParameter (TrackingConstants.ID_GIFT_RECEIVED, TrackingConstants.KEY_GIVER_ID, giftResponse.otherUserId);

			SendEvent(TrackingConstants.ID_GIFT_RECEIVED);
		}

		/// <summary>
		/// Reports the visited player's id and the cleanings counted so far; the counter is left
		/// unchanged.
		/// </summary>
		public void PaddockVisitedHandler(int playerId)
		{
			AddParameter(TrackingConstants.ID_PADDOCK_VISITED, TrackingConstants.KEY_PADDOCK_VISITED_ID, playerId);
			AddParameter(TrackingConstants.ID_PADDOCK_VISITED, TrackingConstants.KEY_SOCIAL_GROOM_NB, _horseGroomedCount);
			SendEvent(TrackingConstants.ID_PADDOCK_VISITED);
		}

		/// <summary>
		/// Hiding the options popup reports the volumes (1 when no preference is saved), whether
		/// the credits or legal buttons were pressed while it was open, and the notification
		/// setting. It then clears both button flags.
		/// </summary>
		private void PopupHiddenHandler(int popupId)
		{
			if (popupId == (int)PopUpNames.OPTIONS)
			{
				AddParameter(TrackingConstants.ID_SETTINGS, TrackingConstants.KEY_MUSIC_VOLUME, MSDKGamePreferences.GetFloat(MSDKGamePreferences.PREF_MUSIC_VOLUME, 1f));
				AddParameter(TrackingConstants.ID_SETTINGS, TrackingConstants.KEY_SFX_VOLUME, MSDKGamePreferences.GetFloat(MSDKGamePreferences.PREF_SFX_VOLUME, 1f));
				AddParameter(TrackingConstants.ID_SETTINGS, TrackingConstants.KEY_CREDITS, _creditsButtonPressed ? 1 : 0);
				AddParameter(TrackingConstants.ID_SETTINGS, TrackingConstants.KEY_LEGAL, _legalButtonPressed ? 1 : 0);
				AddParameter(TrackingConstants.ID_SETTINGS, TrackingConstants.KEY_PUSH_NOTIFICATION, _userModel.enableNotification ? 1 : 0);

				_creditsButtonPressed = false;
				_legalButtonPressed = false;

				SendEvent(TrackingConstants.ID_SETTINGS);
			}
		}

		public void OnClickCreditButton()
		{
			_creditsButtonPressed = true;
		}

		public void OnClickLegalButton()
		{
			_legalButtonPressed = true;
		}

		/// <summary>
		/// Shared by the hidden-collectible and puzzle handlers; the id that does not apply is
		/// passed as -1.
		/// </summary>
		private void SendCollectibleEvent(int collectibleId, int hiddenCollectibleId, int puzzleId)
		{
			AddParameter(TrackingConstants.ID_COLLECTIBLES, TrackingConstants.KEY_COLLECTIBLE_ID, collectibleId);
			AddParameter(TrackingConstants.ID_COLLECTIBLES, TrackingConstants.KEY_HIDDEN_COLLECTIBLE_ID, hiddenCollectibleId);
			AddParameter(TrackingConstants.ID_COLLECTIBLES, TrackingConstants.KEY_PUZZLE_ID, puzzleId);

			SendEvent(TrackingConstants.ID_COLLECTIBLES);
		}

		/// <summary>
		/// Only removed consumables are reported.
		/// </summary>
		private void ItemRemovedHandler(uint id)
		{
			Item item = _inventoryModel.GetItemById(id);

			if (item.mainCategory == ItemMainCategoryType.CONSUMABLE)
			{
				AddParameter(TrackingConstants.ID_CONSUMABLES, TrackingConstants.KEY_CONSUMABLE_ID, (int)id);
				SendEvent(TrackingConstants.ID_CONSUMABLES);
			}
		}

		/// <summary>
		/// The event argument is a trainer index. The trainer's trainingId picks the training whose
		/// type is reported, along with the total number of trainers.
		/// </summary>
		private void TrainingStartedHandler(int id)
		{
			Trainer trainer = _trainerModel.GetTrainerByIndex (id);
			HorseTraining training = _trainerModel.trainings[trainer.trainingId];

			AddParameter(TrackingConstants.ID_TRAINING, TrackingConstants.KEY_TRAINING_ID, training.trainingType);
			AddParameter(TrackingConstants.ID_TRAINING, TrackingConstants.KEY_TRAINER_QTY, _trainerModel.trainers.Count);

			SendEvent(TrackingConstants.ID_TRAINING);
		}

		/// <summary>
		/// A positive amount is an earning, so its source becomes the earnings origin and the
		/// purchase origin is -1. Zero or a negative amount is a spend, so the roles are swapped:
		/// an amount of -50 from SHOP reports purchase origin SHOP and earnings origin -1.
		/// </summary>
		private void CurrencyTransactionDoneHandler(CurrencyTransaction currencyTransaction)
		{
			AddParameter(TrackingConstants.ID_CURRENCY, TrackingConstants.KEY_CURRENCY_TYPE, (int)currencyTransaction.currencyEnum);
			AddParameter(TrackingConstants.ID_CURRENCY, TrackingConstants.KEY_CURRENCY_QTY, currencyTransaction.amount);

			if (currencyTransaction.amount > 0)
			{
				AddParameter(TrackingConstants.ID_CURRENCY, TrackingConstants.KEY_PURCHASE_ORIGIN_ID, -1);
				AddParameter(TrackingConstants.ID_CURRENCY, TrackingConstants.KEY_EARNINGS_ORIGIN_ID, (int)currencyTransaction.sourceType);
			}
			else
			{
				AddParameter(TrackingConstants.ID_CURRENCY, TrackingConstants.KEY_PURCHASE_ORIGIN_ID, (int)currencyTransaction.sourceType);
				AddParameter(TrackingConstants.ID_CURRENCY, TrackingConstants.KEY_EARNINGS_ORIGIN_ID, -1);
			}

			SendEvent(TrackingConstants.ID_CURRENCY);
		}

		/// <summary>
		/// Reports a real-money purchase as a spend of the product price, which is negated so it
		/// matches the sign of spends in CurrencyTransactionDoneHandler. The scratch ticket product
		/// maps to SCRATCH_PURCHASE and any other product to SHOP.
		/// </summary>
		private void RealCurrencySpentHandler(InventoryTransaction inventoryTransaction)
		{
			if (inventoryTransaction.product != null)
			{
				SourceType sourceType = SourceType.NONE;
				if (inventoryTransaction.product.product.m_productIdentifier == ScratchTicketModel.IAP_IDENTIFIER)
				{
					sourceType = SourceType.SCRATCH_PURCHASE;
				}
				else
				{
					sourceType = SourceType.SHOP;
				}

				AddParameter(TrackingConstants.ID_CURRENCY, TrackingConstants.KEY_CURRENCY_TYPE, (int)CurrencyEnum.REAL_MONEY);
				AddParameter(TrackingConstants.ID_CURRENCY, TrackingConstants.KEY_CURRENCY_QTY, -inventoryTransaction.product.product.m_price);
				AddParameter(TrackingConstants.ID_CURRENCY, TrackingConstants.KEY_PURCHASE_ORIGIN_ID, (int)sourceType);
				AddParameter(TrackingConstants.ID_CURRENCY, TrackingConstants.KEY_EARNINGS_ORIGIN_ID, -1);
				SendEvent(TrackingConstants.ID_CURRENCY);
			}
		}

		/// <summary>
		/// Sent on every loop of the position timer, with the ground-plane coordinates x and z.
		/// </summary>
		private void SavePlayerPositionTimerLoopedHandler (Avocadow.AI.Core.Msa.Timer timer)
		{
			AddParameter(TrackingConstants.ID_PLAYER_POSITION, TrackingConstants.KEY_PLAYER_POSTION_X, _playerModel.position.x);
			AddParameter(TrackingConstants.ID_PLAYER_POSITION, TrackingConstants.KEY_PLAYER_POSTION_Z, _playerModel.position.z);

			SendEvent (TrackingConstants.ID_PLAYER_POSITION);
		}

		private void AchievementUnlockedHandler(Assets.Source.Type.Achievement achievement)
		{
			// Reports the id of the unlocked achievement.
			AddParameter(TrackingConstants.ID_ACHIEVEMENTS, TrackingConstants.KEY_ACHIEVEMENT_ID, achievement.id);

			SendEvent(TrackingConstants.ID_ACHIEVEMENTS);
		}

		/// <summary>
		/// Sends the trophies gained since the baseline and the metric that caused them, then moves
		/// the baseline forward. A baseline of 12 and a current 15 reports 3.
		/// </summary>
		private void SendTrophyEvent(Prisaro.Event.UpdateMetricEvent updateMetricEvent)
		{
			AddParameter(TrackingConstants.ID_TROPHIES, TrackingConstants.KEY_TROPHIES_QTY, _trophyModel.trophyCurrency - _trophyCurrency);
			AddParameter(TrackingConstants.ID_TROPHIES, TrackingConstants.KEY_TROPHIES_ORIGIN, (int)updateMetricEvent.metric);

			SendEvent(TrackingConstants.ID_TROPHIES);

			_trophyCurrency = _trophyModel.trophyCurrency;
		}

		private void CutScenePlayedHandler(IEvent evt)
		{
            MapEvent mapEvent = (MapEvent)evt;
			// Reports the cut-scene id as the panorama point reached.
			AddParameter(TrackingConstants.ID_PANORAMA_POINT, TrackingConstants.KEY_PANORAMA_ID, mapEvent.cutSceneId);

			SendEvent(TrackingConstants.ID_PANORAMA_POINT);
		}

		/// <summary>
		/// Sends the main quest's new state as its integer value.
		/// </summary>
		private void QuestStateChangedHandler(QuestTool.Enum.QuestState questState)
		{
			AddParameter(TrackingConstants.ID_STORY_QUEST, TrackingConstants.KEY_QUEST_STATUS, (int)questState);

			SendEvent(TrackingConstants.ID_STORY_QUEST);
		}

		/// <summary>
		/// Reports a fast travel with the teleport origin. The destination type is 1 when the
		/// objective's activity is a personality stamp quest, 0 for any other activity, and 2 when
		/// there is no activity, in which case the custom place is used as the id. An objective
		/// must exist.
		/// </summary>
		private void TeleportedToDestinationHandler(IEvent evt)
		{
			TeleportEvent teleportEvent = (TeleportEvent)evt;

			Objective objective = _navigationModel.CurrentObjective();
			int destinationType = -1;
			int destinationId = -1;

			if (objective.relatedActivity != null)
			{
				if (objective.relatedActivity.GetType() != typeof(PersonalityStampQuest))
				{
					// if we're not going to a personality stamp, then we're going to a competition.
					destinationType = 0;
				}
				else
				{
					destinationType = 1;
				}
				destinationId = objective.relatedActivity.uid;
			}
			else
			{
				destinationType = 2;
				destinationId = (int)objective.guideToCustomPlace;
			}

			AddParameter(TrackingConstants.ID_FAST_TRAVEL, TrackingConstants.KEY_DESTINATION_ID, destinationId);
			AddParameter(TrackingConstants.ID_FAST_TRAVEL, TrackingConstants.KEY_DESTINATION_TYPE, destinationType);
			AddParameter(TrackingConstants.ID_FAST_TRAVEL, TrackingConstants.KEY_ORIGIN_POSITION_X, teleportEvent.position.x);
			AddParameter(TrackingConstants.ID_FAST_TRAVEL, TrackingConstants.KEY_ORIGIN_POSITION_Z, teleportEvent.position.z);

			SendEvent(TrackingConstants.ID_FAST_TRAVEL);
		}

		/// <summary>
		/// Wishes are only reported once the wish list model is initialized. The id is a uint, so
		/// the float overload of AddParameter is used.
		/// </summary>
		private void ItemWishedHandler(IdentifierWrapper identifierWrapper)
		{
			if (_wishListModel.state == ModelState.INITIALIZED)
			{
				AddParameter(TrackingConstants.ID_LOOKING_FOR, TrackingConstants.KEY_SEARCHED_ITEM_ID, identifierWrapper.id);

				SendEvent(TrackingConstants.ID_LOOKING_FOR);
			}
		}

		/// <summary>
		/// Reports the reward type and the quantity gained from a rewarded video.
		/// </summary>
		private void VideoRewardGainedHandler(RewardedVideoResponse rewardedVideoResponse)
		{
			AddParameter(TrackingConstants.ID_REWARDED_VIDEO, TrackingConstants.KEY_REWARD_TYPE, (int)rewardedVideoResponse.rewardType);
			AddParameter(TrackingConstants.ID_REWARDED_VIDEO, TrackingConstants.KEY_REWARD_QTY, rewardedVideoResponse.rewardQuantity);

			SendEvent(TrackingConstants.ID_REWARDED_VIDEO);
		}

		/// <summary>
		/// The video-opened and video-closed handlers only toggle the flag checked in Paused and
		/// Resumed.
		/// </summary>
		private void VideoRewardedOpenedHandler(bool opened)
		{
			_videoRewardedIsPlaying = true;
		}

		private void VideoRewardedClosedHandler(bool closed)
		{
			_videoRewardedIsPlaying = false;
		}

		/// <summary>
		/// Reports the activity id made visible as a map interest point.
		/// </summary>
		private void ActivityVisibilitySetHandler(IEvent evt)
		{
			ActivityEvent activityEvent = (ActivityEvent)evt;
			int activityId = activityEvent.activityId;

			AddParameter(TrackingConstants.ID_MAP, TrackingConstants.KEY_INTEREST_POINT_ID, activityId);

			SendEvent(TrackingConstants.ID_MAP);
		}

		/// <summary>
		/// Reports which reward button requested the video and records the request timestamp for
		/// VideoRewardedShowedHandler.
		/// </summary>
		private void VideoRewardedRequestedHandler(int type)
		{
			AddParameter(TrackingConstants.ID_REWARDED_VIDEO_BUTTON, TrackingConstants.KEY_REWARD_BUTTON_TYPE, type);
			SendEvent(TrackingConstants.ID_REWARDED_VIDEO_BUTTON);
			_rewardedVideoRequestedTime = Timestamp.now;
		}

		/// <summary>
		/// The loading time is the Timestamp difference between request and show, so it is only
		/// meaningful after a request has recorded a start.
		/// </summary>
		private void VideoRewardedShowedHandler(bool showed)
		{
			AddParameter(TrackingConstants.ID_REWARDED_VIDEO_STARTED, TrackingConstants.KEY_REWARD_LOADING_TIME, Timestamp.now - _rewardedVideoRequestedTime);
			SendEvent(TrackingConstants.ID_REWARDED_VIDEO_STARTED);
		}

		/// <summary>
		/// Reports a timed-pack purchase: the item of the current transaction's product, the time
		/// left until the pack's server end date, and the origin of the pack.
		/// </summary>
		private void TimedPackPurchasedHandler(bool purchased)
		{
			Prisaro.Type.MSDKPrimaryStoreItem primaryStoreItem = MSDKPrimaryStoreService.GetPrimaryStoreItem(_timedPackModel.currentInventoryTransaction.product.product.m_productIdentifier, true);
			AddParameter(TrackingConstants.ID_TIMED_PACK, TrackingConstants.KEY_OBJECT_ID, primaryStoreItem.item.itemId);
			// Time remaining
			AddParameter(TrackingConstants.ID_TIMED_PACK, TrackingConstants.KEY_PACK_TIME_REMAINING, _timedPackModel.currentPlayerTimedPack.serverEndDate - Timestamp.now);
			AddParameter(TrackingConstants.ID_TIMED_PACK, TrackingConstants.KEY_PACK_ORIGIN, (int) _timedPackModel.currentTimedPackOrigin);
			SendEvent(TrackingConstants.ID_TIMED_PACK);
		}


		/// <summary>
		/// Maps the button to ids 0, 1 and 2; any other button type keeps the default 0.
		/// </summary>
		public void OnClickCrossRewardButton(TrackingButtonMediator.TRACKING_BUTTON_TYPE trackingButtonType)
		{
			int buttonType = 0;
			switch (trackingButtonType)
			{
				case TrackingButtonMediator.TRACKING_BUTTON_TYPE.CROSS_REWARD_CHECK_NOW:
					buttonType = 0;
					break;

				case TrackingButtonMediator.TRACKING_BUTTON_TYPE.CROSS_REWARD_MY_CODE:
					buttonType = 1;
					break;

				case TrackingButtonMediator.TRACKING_BUTTON_TYPE.CROSS_REWARD_HOWRSE:
					buttonType = 2;
					break;
			}

			AddParameter(TrackingConstants.ID_CROSS_REWARD, TrackingConstants.KEY_BUTTON_ID, buttonType);
			SendEvent(TrackingConstants.ID_CROSS_REWARD);
		}

		/// <summary>
		/// Sends the event under the key. It first adds the basic parameters, sends once on the
		/// default service, then re-adds the collected parameters and sends to Flurry each time 10
		/// have been added, with a final send for any remainder. With 8 event parameters plus the 4
		/// basic ones, Flurry gets a batch of 10 and a batch of 2. Clearing the dictionary at the
		/// end makes it ready for the next event.
		/// </summary>
		private void SendEvent(string key)
		{
			AddBasicEventParameters (key);
			
			MSDK.Analytics_SendEventOnService(key, false, MSDK.msdk_Service.MDSCORE_SERVICE_NONE);
			int paramCounter = 0;
			foreach (KeyValuePair<string, string> parentCategory in _flurryParameterDictionnary)
			{
				MSDK.Analytics_AddEventParameter(key, parentCategory.Key, parentCategory.Value);
				paramCounter++;
				if (paramCounter == MAX_FLURRY_PARAMETERS)
				{
					MSDK.Analytics_SendEventOnService(key, false, MSDK.msdk_Service.MDSCORE_SERVICE_FLURRY);
					paramCounter = 0;
				}
			}

			if (paramCounter != 0)
			  MSDK.Analytics_SendEventOnService(key, false, MSDK.msdk_Service.MDSCORE_SERVICE_FLURRY);
			
			_flurryParameterDictionnary.Clear();
		}
		
		/// <summary>
		/// Each overload registers the value with MSDK under the event id and copies its text into
		/// the shared dictionary. Dictionary.Add throws if the key was already added for the
		/// pending event.
		/// </summary>
		private void AddParameter(string id, string key, int value)
		{
			MSDK.Analytics_AddEventParameterInt(id, key, value);
			_flurryParameterDictionnary.Add(key, value.ToString());
		}

		private void AddParameter(string id, string key, float value)
		{
			MSDK.Analytics_AddEventParameterFloat(id, key, value);
			_flurryParameterDictionnary.Add(key, value.ToString());
		}

		private void AddParameter(string id, string key, string value)
		{
			MSDK.Analytics_AddEventParameter(id, key, value);
			_flurryParameterDictionnary.Add(key, value);
		}
		/// <summary>
		/// Saves the remaining play time before the service is destroyed, so the next start session
		/// can report it.
		/// </summary>
		public override void Destroy()
		{
			if(_userModel != null && _userModel.isInitialized)
				SaveSessionTime();

			base.Destroy();
		}
	}
}
