/*
 * Sets up an event-driven context for the game. Bind plugs in feature extensions, registers models
 * and maps event identifiers to the controller types that handle them. BindServices registers
 * service instances, and DispatchStartEvents fires an opening sequence of events whose handlers
 * were wired in Bind. Because controllers are keyed by event, one event can fan out to several
 * controllers and one controller can serve many events. The serialized sceneId and perfLibrary
 * fields feed extension constructors and the SET_SCENE_ID event. On teardown the UI manager
 * singletons are disposed; no events are sent.
 */
using UnityEngine;
using Ownion.Context;
using Ownion.Event;
using Prisaro.Service;
using Prisaro.Model;
using Prisaro.Context.Extension;
using Prisaro.Controller;
using Prisaro.Event;
using OwnionPerf.Type;
using OwnionPerf.Context;
using Assets.Source.Service;
using Assets.Source.Service.UI;
using Assets.Source.Model.Customization;
using OwnionPerf.Service;
using Assets.Source.Type.Enum;
using Prisaro.Model.Customization;
using Assets.Source.Controller.Application;
using Assets.Source.Model.Inventory;
using Assets.Source.Controller.Competition;
using Assets.Source.Controller.CompositingEvent;
using Ownion.Service;
using Prisaro.Utils;
using Prisaro.Controller.Customization;
using Prisaro.Controller.Inventory;
using Prisaro.Mediator;

namespace Prisaro.Context
{
    /// <summary>
    /// Lists the component in Unity's Add Component menu under this path, so the context can be
    /// attached to a GameObject in the editor.
    /// </summary>
    [AddComponentMenu("Scripts/Prisaro/Context/MainContext")]
    public class MainContext : AbstractContext
    {
        /// <summary>
        /// Identifies the map this context serves. QuestExtension takes it as the enum, while
        /// PaddockExtension, ScratchTicketExtension and the SET_SCENE_ID event take it cast to int,
        /// so those receive the enum's underlying number.
        /// </summary>
        public MapEnum sceneId;
        /// <summary>
        /// Passed as-is into PerfExtension during Bind; whatever asset is assigned in the Inspector
        /// is what that extension works with.
        /// </summary>
        public PerformanceParameterLibrary perfLibrary;
        /// <summary>
        /// Quest id handed to QuestExtension in Bind; -1 is the value it holds by default and the
        /// value Awaked resets it to.
        /// </summary>
        public int startQuestId = -1;

        /// <summary>
        /// Has no body; setup happens in the overridden hooks below, not at construction.
        /// </summary>
        public MainContext()
        {
            
        }

        /// <summary>
        /// Resets startQuestId unconditionally, so a value entered in the Inspector is overwritten
        /// whenever this runs.
        /// </summary>
        public override void Awaked()
        {
            startQuestId = -1;
        }

        /// <summary>
        /// Wires the context in one pass: extensions first, then models, then event-to-controller
        /// bindings, ending with the application and stable bindings. The same event can appear in
        /// several BindController calls; for example InventoryEvent.SELECT_ITEM is bound to
        /// UpdateItemPreviewedController, UpdateInventoryItemsNewStatesController and
        /// SelectInventoryItemController.
        /// </summary>
        public override void Bind()
        {
            // Language extension reads text from the "JSON/OutputText/" resource path and starts
            // with the language chosen by LangContextExtension.GetDefaultLang.
            PlugExtension( new LangContextExtension("JSON/OutputText/", LangContextExtension.GetDefaultLang()) );
            PlugExtension( new PerfExtension(perfLibrary) );
            PlugExtension( new MapExtension() );
            // Receives startQuestId as it stands when Bind runs, together with sceneId as an enum
            // rather than an int.
            PlugExtension( new QuestExtension(startQuestId, sceneId) );
            PlugExtension( new DialogExtension() );
            PlugExtension( new UIContextExtension() );
            PlugExtension( new CameraExtension() );
            PlugExtension( new CurrencyExtension() );
            PlugExtension( new GroomingExtension() );
            PlugExtension( new NetworkExtension() );
            // Takes the scene id as an int; ScratchTicketExtension below is given the same cast
            // value.
            PlugExtension( new PaddockExtension((int)sceneId) );
            PlugExtension( new DailyRewardExtension() );
            PlugExtension( new InputExtension() );
            PlugExtension( new PlayerControlExtension() );
            PlugExtension( new TrackingExtension() );
            PlugExtension( new TrackingGameplayExtension() );
            PlugExtension( new VideoRewardedExtension() );
            PlugExtension( new TrainingExtension() );
            PlugExtension( new SocialShareExtension() );
            PlugExtension( new ScratchTicketExtension((int)sceneId));
            PlugExtension( new UrlContextExtension() );
            PlugExtension( new GiftExtension() );
            PlugExtension( new SocialConnectExtension() );
            PlugExtension( new RatingGameExtension() );
            PlugExtension( new DuplicatedItemsExtension() );
            PlugExtension( new ItemPackExtension() );
			PlugExtension( new TimedPackExtension() );
            PlugExtension( new LeaderboardExtension() );
            PlugExtension( new CrossRewardExtention() );

			// MODELS
			BindModelAsSingleton<AchievementModel>();
            // Models are split between BindModelAsSingleton in this group and BindModel in the
            // next group; which call is used decides how AbstractContext provides that model type.
            BindModelAsSingleton<CompetitionModel>();
            BindModelAsSingleton<CustomizationModel>();
            BindModelAsSingleton<HorsesModel>();
            BindModelAsSingleton<InventoryModel>();
            BindModelAsSingleton<PowerUpModel>();
            BindModelAsSingleton<SceneRenderingModel>();
            BindModelAsSingleton<ShaderModel>();
            BindModelAsSingleton<StoreModel>();
            BindModelAsSingleton<UserModel>();
            BindModelAsSingleton<WishListModel>();
            BindModelAsSingleton<DivineFamilyModel>();

            BindModel<CompositingModel>();
            BindModel<EnvironmentFxModel>();
            BindModel<FxModel>();
            BindModel<InventoryUIModel>();
            BindModel<LightModel>();
            BindModel<MapModel>();
            BindModel<NpcModel>();
            BindModel<ObstacleModel>();
            BindModel<PlayerModel>();
            BindModel<PreviewModel>();
            BindModel<LoadingModel>();
			BindModel<ScratchTicketModel>();
		    BindModel<AnimatedSequenceModel>();
            BindModel<StartingApplicationModel>();

			// CONTROLLERS
			BindController<LoadSceneController>(LoadingSceneEvent.LOAD_SCENE);
            // From here each call ties a controller type to one event key. Repeating a controller
            // type across keys lets it react to each of them, as with LoadingScreenController
            // below.
            BindController<LoadPlayerCurrentMapSceneController>(LoadingSceneEvent.LOAD_CURRENT_MAP_SCENE);

            // LoadingScreenController answers LOADED, LOADING and ALL_LOADED. DispatchStartEvents
            // sends five LOADING events to it before user connection and initialization begin.
            BindController<LoadingScreenController>(LoadingScreenEvent.LOADED);
            BindController<LoadingScreenController>(LoadingScreenEvent.LOADING);
            BindController<LoadingScreenController>(LoadingScreenEvent.ALL_LOADED);
            // ALL_LOADED also reaches StartFirstCustomizationController, so that event drives the
            // loading screen controller and the first customization start.
            BindController<StartFirstCustomizationController>(LoadingScreenEvent.ALL_LOADED);

            BindController<ForceLoadingScreenController>(ForceLoadingScreenEvent.FORCE_LOADING);
            BindController<ForceLoadingScreenController>(ForceLoadingScreenEvent.FORCE_LOADING_ENDING);

            BindController<EnqueueStartEventController>(StartingApplicationEvent.ENQUEUE_START_EVENT);
            BindController<DequeueStartEventController>(StartingApplicationEvent.DEQUEUE_START_EVENT);

            BindController<ActivateLightsController>(LightEvent.ACTIVATE_LIGHTS);
            BindController<RegisterLightsController>(LightEvent.REGISTER_LIGHTS);
            BindController<FogController>(FogEvent.SET_FOG_PARAMETERS);
            BindController<EnvironmentFxController>(EnvironmentFxEvent.INITIALIZE);
            BindController<EnvironmentFxController>(EnvironmentFxEvent.PAUSE);
            BindController<EnvironmentFxController>(EnvironmentFxEvent.UPDATE_BLEND_FACTOR);

            BindController<LightProbeSupportController>(ShaderEvent.ENABLE_LIGHTPROBES_SUPPORT);
            // CameraController handles five camera events; its behaviour for each depends on which
            // key arrives.
            BindController<CameraController>(CameraEvent.CHANGE_SETTING); 
            BindController<CameraController>(CameraEvent.FREEZE); 
            BindController<CameraController>(CameraEvent.RESET);
            BindController<CameraController>(CameraEvent.ON_BRIDGE);
            BindController<CameraController>(CameraEvent.OFF_BRIDGE);

            BindController<PlayerSetAgentController>(PlayerEvent.SET_AGENT);
            BindController<PlayerStatsController>(PlayerEvent.UPDATE_STATS);

            BindController<ObstacleEnvironmentController>(ObstacleEvent.ADD);
            BindController<ObstacleEnvironmentController>(ObstacleEvent.REMOVE);
            BindController<ObstacleEnvironmentController>(ObstacleEvent.SET_CURRENT);
            BindController<ObstacleBreakController>(ObstacleEvent.BREAK);
            BindController<ObstacleDisableController>(ObstacleEvent.DISABLE);

            BindController<ChangePersonalityStampController>(HorseEvent.ADD_STAMP);
            BindController<UpdateHorseSkillPointController>(HorseEvent.UPDATE_SKILL);
            BindController<UpdateHorseConfidenceController>(HorseEvent.UPDATE_CONFIDENCE);
            BindController<UpdateHorseConfidenceTimeProgressionController>(HorseEvent.UPDATE_CONFIDENCE_TIME_PROGRESSION);
            BindController<UpgradeTierController>(HorseEvent.UPGRADE_TIER);
            BindController<NpcActiveController>(NpcEvent.ACTIVE);
            BindController<NpcRequestController>(NpcEvent.ANSWER_REQUEST);

            BindController<SetFxAgentController>(FxEvent.SET_AGENT);
            BindController<SetFxParticleSystemController>(FxEvent.SET_PARTICLE_SYSTEM);

            BindController<SceneRenderingInitializationController>(InitializationEvent.INIT_SCENE_RENDERING);
            // One controller covers four initialization keys, and DispatchStartEvents sends all
            // four in a row: sets, mesh infos, texture infos, material infos.
            BindController<CustomizationInitializationController>(InitializationEvent.INIT_CUSTOMIZATION_SETS);
            BindController<CustomizationInitializationController>(InitializationEvent.INIT_MESHINFOS);
            BindController<CustomizationInitializationController>(InitializationEvent.INIT_TEXTUREINFOS);
            BindController<CustomizationInitializationController>(InitializationEvent.INIT_MATERIALINFOS);
            BindController<HorsesInitializationController>(InitializationEvent.INIT_HORSES);
            BindController<InventoryInitializationController>(InitializationEvent.INIT_PLAYER_INVENTORY);
            BindController<CurrencyInitializationController>(CurrencyEvent.INIT_CURRENCY);
            BindController<InitializeUserController>(UserInfoEvent.INIT_USER);
            BindController<WishListInitializationController>(WishListEvent.INITIALIZE_WISHLIST);

            // CONNECT starts CommonGameDataInitializationController. That controller's static
            // loading object is also reported to the loading screen just before CONNECT is
            // dispatched.
            BindController<CommonGameDataInitializationController>(UserEvent.CONNECT);
            BindController<ResetUserController>(UserEvent.RESET_ACCOUNT);
            BindController<ChangeEnableNotificationController>(UserEvent.SET_ENABLE_NOTIFICATION);

            // UpdatePreviewTypeController listens to seven events from four families. CHANGE_STATE
            // also reaches ChangeApplicationStateController in BindApplication, and the three
            // MAIN_STATE events also reach ChangeInventoryUIStateController.
            BindController<UpdatePreviewTypeController>(ApplicationEvent.CHANGE_STATE);
            BindController<UpdatePreviewTypeController>(InventoryUIEvent.CHANGE_GIFTBOX_MAIN_STATE);
            BindController<UpdatePreviewTypeController>(InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE);
            BindController<UpdatePreviewTypeController>(InventoryUIEvent.CHANGE_STORE_MAIN_STATE);
            BindController<UpdatePreviewTypeController>(PreviewEvent.CHANGE_PREVIEW_TYPE);
            BindController<UpdatePreviewTypeController>(PlayerEvent.SWITCH_PADDOCK_HORSE);
            BindController<UpdatePreviewTypeController>(PlayerEvent.SWITCH_CURRENT_HORSE);

            BindController<UpdatePreviewNavigationStateController>(PreviewEvent.CHANGE_NAVIGATION_STATE);
            BindController<UpdatePreviewRotationStateController>(PreviewEvent.CHANGE_ROTATION_STATE);

            BindController<CleanPreviewedItemsController>(PreviewEvent.CLEAN_PREVIEWED_ITEMS);
            // Selecting an item or a variant updates the previewed item; SELECT_ITEM additionally
            // reaches the two controllers bound further down.
            BindController<UpdateItemPreviewedController>(InventoryEvent.SELECT_ITEM);
            BindController<UpdateItemPreviewedController>(InventoryEvent.SELECT_VARIANT);

            BindController<StartBuyableHorseCustomizationController>(CustomizationEvent.START_BUYABLE_HORSE_CUSTOMIZATION);
            BindController<GenderController>(GenderEvent.CHANGE_GENDER);
            BindController<PlayerNameController>(UserEvent.SET_PLAYER_NAME);
            BindController<HorseNameController>(HorseEvent.SET_HORSE_NAME);
            BindController<CustomizeItemController>(CustomizationEvent.CUSTOMIZE_ITEM);
            BindController<ItemCustomizedController>(CustomizationEvent.ITEM_CUSTOMIZED);
            BindController<StartCustomizationController>(CustomizationEvent.START_CUSTOMIZATION);
            BindController<UnCustomizeItemController>(CustomizationEvent.UNCUSTOMIZE_ITEM);
            BindController<CustomizationShadersInitializationController>(CompositingEvent.INIT_SHADERS);

            // Equip, equip-variant and unequip all go to InventoryController. EQUIP_ITEM is also
            // bound to UpdateInventoryItemsNewStatesController.
            BindController<InventoryController>(InventoryEvent.EQUIP_ITEM);
            BindController<InventoryController>(InventoryEvent.EQUIP_VARIANT);
            BindController<InventoryController>(InventoryEvent.UNEQUIP_ITEM);

            BindController<AddHorsesController>(HorseEvent.ADD_HORSES);
            BindController<AddInventoryItemController>(InventoryEvent.ADD_ITEM);
            BindController<RemoveInventoryItemController>(InventoryEvent.REMOVE_ITEM);
            BindController<UpdateColorVariantController>(InventoryUIEvent.UPDATE_COLORVARIANTS);
            BindController<UpdateInventoryDatabaseController>(InventoryEvent.UPDATE_PLAYER_INVENTORY_DATABASE);

            // Handles both main and sub UI states for the gift box, inventory and store screens,
            // six keys in all.
            BindController<ChangeInventoryUIStateController>(InventoryUIEvent.CHANGE_GIFTBOX_MAIN_STATE);
            BindController<ChangeInventoryUIStateController>(InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE);
            BindController<ChangeInventoryUIStateController>(InventoryUIEvent.CHANGE_STORE_MAIN_STATE);
            BindController<ChangeInventoryUIStateController>(InventoryUIEvent.CHANGE_GIFTBOX_SUB_STATE);
            BindController<ChangeInventoryUIStateController>(InventoryUIEvent.CHANGE_INVENTORY_SUB_STATE);
            BindController<ChangeInventoryUIStateController>(InventoryUIEvent.CHANGE_STORE_SUB_STATE);

            // Change, change-for-activity and restore of power-ups share ChangePowerUpController.
            // Activation, deactivation and initialization each have their own controller.
            BindController<ChangePowerUpController>(PowerUpEvent.CHANGE_POWER_UPS);
            BindController<ChangePowerUpController>(PowerUpEvent.CHANGE_POWER_UPS_FOR_ACTIVITY);
            BindController<ChangePowerUpController>(PowerUpEvent.RESTORE_POWER_UPS);
            BindController<ActivatePowerUpController>(PowerUpEvent.ACTIVATE_POWER_UP);
            BindController<DeactivatePowerUpController>(PowerUpEvent.DEACTIVATE_POWER_UP);
            BindController<InitializePowerUpController>(PowerUpEvent.INITIALIZE);

            BindController<FreeColorVariantController>(InventoryEvent.FREE_VARIANT);
            // UpdateInventoryDatabaseController is bound to the horse, player and rider inventory
            // database events. The player key is also bound earlier in this method.
            BindController<UpdateInventoryDatabaseController>(InventoryEvent.UPDATE_HORSE_INVENTORY_DATABASE);
            BindController<UpdateInventoryDatabaseController>(InventoryEvent.UPDATE_PLAYER_INVENTORY_DATABASE);
            BindController<UpdateInventoryDatabaseController>(InventoryEvent.UPDATE_RIDER_INVENTORY_DATABASE);
            BindController<UpdateInventoryItemsNewStatesController>(InventoryEvent.EQUIP_ITEM);
            BindController<UpdateInventoryItemsNewStatesController>(InventoryEvent.SELECT_ITEM);
            BindController<SelectInventoryItemController>(InventoryEvent.SELECT_ITEM);
            BindController<TradingItemController>(InventoryEvent.DISABLE_ITEM_TRADING);
            BindController<TradingItemController>(InventoryEvent.ENABLE_ITEM_TRADING);
            BindController<WishListController>(WishListEvent.ITEM_WISHED);

            // Competition lifecycle: initialize, unlock, start and skip each map to a separate
            // controller.
            BindController<InitializeCompetitionController>(CompetitionEvent.INITIALIZE);
            BindController<UnlockCompetitionController>(CompetitionEvent.UNLOCK);
            BindController<StartCompetitionController>(CompetitionEvent.START);
            BindController<SkipCompetitionTimerController>(CompetitionEvent.SKIP);
            
            // INITIALIZE_ITEMS is among the events DispatchStartEvents sends, so
            // StoreInitializationController runs during startup; the cyclic-item and buy events
            // wait for later dispatches.
            BindController<StoreInitializationController>(StoreEvent.INITIALIZE_ITEMS);
            BindController<GetCyclicItemsController>(StoreEvent.GET_CYCLIC_ITEMS);
            BindController<RefreshCyclicItemsController>(StoreEvent.REFRESH_CYCLIC_ITEMS);
			BindController<UnlockCyclicItemController>(StoreEvent.UNLOCK_CYCLIC_ITEM);
            BindController<BuyCyclicItemController>(StoreEvent.BUY_CYCLIC_ITEM);
            BindController<BuyItemController>(StoreEvent.BUY_ITEM);
            BindController<BuyingConfirmationController>(BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION);
            BindController<InAppPurchasePopupController>(InAppPurchaseEvent.SHOW_IAP_INFORMATION);

            BindController<SavePlayerLocationController>(LocationEvent.SAVE_PLAYER_LOCATION);

            BindController<InitializeAchievementController>(AchievementEvent.INITIALIZE);
            BindController<ClaimAchievementController>(AchievementEvent.CLAIM);
            BindController<VisitingPaddockController>(VisitingPaddockEvent.VISIT);

            BindController<StartAnimatedSequenceController>(AnimatedSequenceEvent.START_SEQUENCE);
            BindController<StopAnimatedSequenceController>(AnimatedSequenceEvent.STOP_SEQUENCE);

            BindController<FacebookExtractController>(FacebookEvent.FACEBOOK_EXTRACT);
            BindController<FacebookSyncController>(FacebookEvent.FACEBOOK_SYNC);
            BindController<ResetDataForNewPlayerController>(ApplicationEvent.RESET_GAME_DATA);
            BindController<FacebookAccountSelectionController>(FacebookEvent.FACEBOOK_UPDATE);
            BindController<InitializeSkipTimerController>(ApplicationEvent.INIT_SKIP_TIMER);


            // Application and stable bindings are made at the end of this same Bind pass, after
            // every binding above.
            BindApplication();
            BindStable();
        }

        /// <summary>
        /// Registers one new instance of each service with the context; service types are not
        /// repeated.
        /// </summary>
        public override void BindServices()
        {
            RegisterService( new AvatarShadowRenderService() );
            RegisterService( new EnvironmnentRenderService() );
            RegisterService( new UpdateService() );
            RegisterService( new LoadAssetService() );
            RegisterService( new RockRenderService() );
            RegisterService( new GodRayRenderService() );
            RegisterService( new TimeWarpService() );
            RegisterService( new MSDKPrimaryStoreService() );
            RegisterService( new InventoryTransactionService() );
            RegisterService( new MSDKLeaderboardService() );
            RegisterService( new MusicService() );
			RegisterService( new UIMonitorService() );
			RegisterService( new ForceLoadingScreenService() ); 
			RegisterService( new StartingApplicationService() );
			RegisterService( new InGameNotificationService() );
			RegisterService( new AssetPoolService() );
			RegisterService( new CompleteSetsService() );
            RegisterService(new SalesExpirationService());
            RegisterService(new ChangeHorseNameService());
            RegisterService( new AndroidPermissionService());
            RegisterService( new NotificationService());
        }

        /// <summary>
        /// Binds ApplicationModel as a singleton plus the focus, scene id, init and state-change
        /// controllers. INIT_APPLICATION and CHANGE_STATE also have scenes attached through
        /// HookScene.
        /// </summary>
        public void BindApplication()
        {
            BindModelAsSingleton<ApplicationModel>();
            BindController<ApplicationFocusController>(ApplicationEvent.FOCUS_CHANGED);
            BindController<SetSceneIdController>(ApplicationEvent.SET_SCENE_ID);
            // Attaches four scenes to INIT_APPLICATION with no filter, so each dispatch of that
            // event involves all four.
            BindController<InitApplicationController>(ApplicationEvent.INIT_APPLICATION)
                .HookScene("GameplayScene", true)
                .HookScene("UIScene", true)
                .HookScene("PopupScene", true)
                .HookScene("CameraScene", true);
                
            // Each scene hook carries a predicate on the event's ApplicationState, so only scenes
            // whose state matches are involved. The lambda casts to MVCEvent<ApplicationState>;
            // any CHANGE_STATE event of another type makes the cast throw InvalidCastException.
            BindController<ChangeApplicationStateController>(ApplicationEvent.CHANGE_STATE)
                .HookScene("FirstCustomizationScene", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.FIRST_CUSTOMIZATION)
		    	.HookScene("Paddock_Coast", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.FIRST_CUSTOMIZATION)
                .HookScene("PaddockScene", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.PADDOCK)
                .HookScene("StableScene", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.STABLE)
                .HookScene("AchievementScene", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.ACHIEVEMENT)
                .HookScene("CustomizationScene", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.CUSTOMIZATION)
                .HookScene("GroomingScene", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.GROOMING)
                .HookScene("CompetitionBoardScene", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.COMPETITION)
                .HookScene("TrainerScene", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.TRAINER_CHOICE)
                .HookScene("StoreScene", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.STORE)
                .HookScene("GiftBoxScene", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.GIFT_BOX)
                .HookScene("AnimatedSequence", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.ANIMATED_SEQUENCE)
                .HookScene("GiftFromInventory", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.GIFT_FROM_INVENTORY)
                .HookScene("GiftFromStore", true, evt => ((MVCEvent<ApplicationState>)evt).content == ApplicationState.GIFT_FROM_STORE);
        }

        /// <summary>
        /// Holds the stable bindings, currently only the horse-switch controller; it is called from
        /// Bind after BindApplication.
        /// </summary>
        public void BindStable()
        {
            BindController<SwitchStableHorsesController>(StableEvent.SWITCH_STABLE_HORSES);
        }

        /// <summary>
        /// Sends the startup events in a fixed order. The application is initialized and the scene
        /// id set first, then loading sources are reported to the loading screen. User connection,
        /// rendering, customization and store initialization follow, and light probe support comes
        /// last. Each event here reaches a controller bound in Bind or BindApplication.
        /// </summary>
        public override void DispatchStartEvents()
        {
            // Reaches InitApplicationController and, through its hooks, the four scenes attached
            // in BindApplication.
            dispatcher.Dispatch( new MVCEvent(ApplicationEvent.INIT_APPLICATION) );
            dispatcher.Dispatch( new MVCEvent(ApplicationEvent.INIT_SKIP_TIMER));
            // Sends sceneId as an int. For example, if the enum's underlying value is 3,
            // SetSceneIdController receives 3.
            dispatcher.Dispatch( new MVCEvent<int>(ApplicationEvent.SET_SCENE_ID, (int)sceneId));
            // Uses the CompositingEvent type instead of a plain MVCEvent;
            // CustomizationShadersInitializationController is bound to this key.
            dispatcher.Dispatch( new CompositingEvent(CompositingEvent.INIT_SHADERS));

            // local loading screens
            dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADING, ChallengeManagerMediator.externalLoading));
            // Each LOADING event hands one static loading object to LoadingScreenController, five
            // in total: two mediators, one controller, one model and one service.
            dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADING, PuzzlePieceManagerMediator.externalLoading));
            dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADING, CommonGameDataInitializationController.loading));
            dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADING, StoreModel.externalLoading));
            dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADING, MSDKPrimaryStoreService.externalLoading));

            // Triggers CommonGameDataInitializationController; it is sent after all five loading
            // sources have been reported.
            dispatcher.Dispatch( new MVCEvent(UserEvent.CONNECT));

            // Scene rendering setup comes first, then the four customization steps in the same
            // order they are bound.
            dispatcher.Dispatch( new MVCEvent(InitializationEvent.INIT_SCENE_RENDERING) );
            dispatcher.Dispatch( new MVCEvent(InitializationEvent.INIT_CUSTOMIZATION_SETS) );
            dispatcher.Dispatch( new MVCEvent(InitializationEvent.INIT_MESHINFOS) );
            dispatcher.Dispatch( new MVCEvent(InitializationEvent.INIT_TEXTUREINFOS) );
            dispatcher.Dispatch( new MVCEvent(InitializationEvent.INIT_MATERIALINFOS) );

            // Starts store item initialization through StoreInitializationController.
            dispatcher.Dispatch( new MVCEvent(StoreEvent.INITIALIZE_ITEMS) );

            // Sends false to LightProbeSupportController, so the startup value for light probe
            // support is off.
            dispatcher.Dispatch( new ShaderEvent(ShaderEvent.ENABLE_LIGHTPROBES_SUPPORT, false) );
        }

        /// <summary>
        /// Unity calls this with true when the application gains focus and false when it loses it.
        /// The base handling runs first, then the status is forwarded to
        /// ApplicationFocusController.
        /// </summary>
        public override void OnApplicationFocus(bool focusStatus)
        {
            base.OnApplicationFocus(focusStatus);
            // Wraps the bool in an MVCEvent<bool>, so focus-change listeners read it from the
            // event's content.
            dispatcher.Dispatch( new MVCEvent<bool>(ApplicationEvent.FOCUS_CHANGED, focusStatus) );
        }

        /// <summary>
        /// Sends no events despite its name. It disposes the five UI manager singletons: unique
        /// buttons, images, texts, UI parts and popups.
        /// </summary>
        public override void DispatchDestroyEvents()
        {
            // Each call goes through the manager's static instance, so disposal affects that
            // shared instance.
            UIManager.UniqueButtonManager.instance.Dispose();
            UIManager.UniqueImageManager.instance.Dispose();
            UIManager.UniqueTextManager.instance.Dispose();
            UIManager.UniqueUIPartManager.instance.Dispose();
            UIManager.PopupManager.instance.Dispose();
        }
    }
}
