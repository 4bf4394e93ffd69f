/*
 * Sets up the scene for visiting another player's paddock. Bind plugs the extensions and binds the
 * models and controllers, then ends with BindApplication, which ties application-state and terrain
 * events to the scenes they load. The visited player's id comes from a serialized field and goes
 * out with the start events. DispatchStartEvents fires the start-up events in a fixed order:
 * application init, shaders, user connection, scene rendering, customization data and store items.
 * Several events are handled by more than one controller. On teardown the context disposes the
 * same UI manager singletons as the opening screen.
 */
using System;
using UnityEngine;
using Ownion.Context;
using Ownion.MVC;
using Ownion.Event;
using Prisaro.Controller;
using Prisaro.Controller.Customization;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Model.Customization;
using Prisaro.Service;
using Prisaro.Context.Extension;
using Prisaro.Interface;
using UIManager;

namespace Prisaro.Context
{
	public class VisitingPaddockContext : AbstractContext
	{
		public static readonly object loading = new object();

		/// <summary>
		/// Set in the Unity inspector, and -1 when nothing is assigned. DispatchStartEvents sends
		/// the value unchanged with SET_PLAYER_VISITING_ID.
		/// </summary>
		[UnityEngine.SerializeField]
		private int _visitedPlayerId = -1;

		/// <summary>
		/// Empty override: no work is done when the context awakes.
		/// </summary>
		public override void Awaked()
		{
		}

		/// <summary>
		/// Bind loading objects.
		/// </summary>
		public override void Bind()
		{
			// UI, currency, network, language, social connect, URL and tracking extensions match
			// the opening screen. Map, camera, grooming, input, gift, duplicated items,
			// leaderboard and cross reward ones are added for the paddock.
			PlugExtension(new MapExtension());
            PlugExtension(new UIContextExtension());
			PlugExtension(new CameraExtension());
			PlugExtension(new CurrencyExtension());
			PlugExtension(new GroomingExtension());
			PlugExtension(new NetworkExtension());
			PlugExtension(new InputExtension());
            PlugExtension(new LangContextExtension("JSON/OutputText/", LangContextExtension.GetDefaultLang()));
            PlugExtension(new SocialConnectExtension());
            PlugExtension(new UrlContextExtension());
			PlugExtension(new GiftExtension());
			PlugExtension(new TrackingExtension());
			PlugExtension(new DuplicatedItemsExtension());
			PlugExtension(new LeaderboardExtension());
			PlugExtension(new CrossRewardExtention());

			// Models
            BindModelAsSingleton<CustomizationModel>();
			// ApplicationModel is missing from this list because BindApplication binds it as a
			// singleton at the end of Bind.
			BindModelAsSingleton<InventoryModel>();
			BindModelAsSingleton<ShaderModel>();
			BindModelAsSingleton<StoreModel>();
			BindModelAsSingleton<UserModel>();
			BindModelAsSingleton<TrophyModel>();
			BindModelAsSingleton<AchievementModel>();
            BindModelAsSingleton<HorsesModel>();
            BindModelAsSingleton<SceneRenderingModel>();
            BindModelAsSingleton<DivineFamilyModel>();
            // From here on, models use BindModel rather than BindModelAsSingleton.
            BindModel<CompositingModel>();
            BindModel<EnvironmentFxModel>();
            BindModel<InventoryUIModel>();
            BindModel<PlayerModel>();
            BindModel<MapModel>();
            BindModel<PaddockModel>();
            BindModel<LoadingModel>();
            BindModel<PreviewModel>();
            BindModel<StartingApplicationModel>();
			BindModel<PowerUpModel> ();
			// VisitingPaddockModel is bound under three interfaces, so controllers that ask for
			// IHorseModel, IWishListModel or IPlayerMetricModel get the visiting paddock model.
			BindModel<IHorseModel, VisitingPaddockModel> ();
			BindModel<IWishListModel, VisitingPaddockModel> ();
			BindModel<IPlayerMetricModel, VisitingPaddockModel> ();

			// Assets
			BindController<LoadSceneController>(LoadingSceneEvent.LOAD_SCENE);
			BindController<LoadPlayerCurrentMapSceneController>(LoadingSceneEvent.LOAD_CURRENT_MAP_SCENE);

			// Loading screen
			BindController<LoadingScreenController>(LoadingScreenEvent.LOADED);
			BindController<LoadingScreenController>(LoadingScreenEvent.LOADING);
			BindController<LoadingScreenController>(LoadingScreenEvent.ALL_LOADED);
			BindController<ForceLoadingScreenController>(ForceLoadingScreenEvent.FORCE_LOADING);
			BindController<ForceLoadingScreenController>(ForceLoadingScreenEvent.FORCE_LOADING_ENDING);
			// Start Application
			BindController<EnqueueStartEventController>(StartingApplicationEvent.ENQUEUE_START_EVENT);
			BindController<DequeueStartEventController>(StartingApplicationEvent.DEQUEUE_START_EVENT);

			//Environment
			BindController<FogController> (FogEvent.SET_FOG_PARAMETERS);

			//Shaders
			BindController<LightProbeSupportController>(ShaderEvent.ENABLE_LIGHTPROBES_SUPPORT);

			//Camera
			BindController<CameraController> (CameraEvent.CHANGE_SETTING);

			// Preview
			BindController<UpdatePreviewTypeController>(ApplicationEvent.CHANGE_STATE);
			// UpdatePreviewTypeController listens to seven events, from state changes to horse
			// switches. CHANGE_STATE is also bound to ChangeApplicationStateController in
			// BindApplication.
			BindController<UpdatePreviewTypeController>(InventoryUIEvent.CHANGE_GIFTBOX_MAIN_STATE);
			BindController<UpdatePreviewTypeController>(InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE);
			BindController<UpdatePreviewTypeController>(InventoryUIEvent.CHANGE_STORE_MAIN_STATE);
			BindController<UpdatePreviewTypeController>(PreviewEvent.CHANGE_PREVIEW_TYPE);
			// SWITCH_PADDOCK_HORSE also reaches SwitchVisitedPaddockHorseController, bound in the
			// Player section.
			BindController<UpdatePreviewTypeController>(PlayerEvent.SWITCH_PADDOCK_HORSE);
			BindController<UpdatePreviewTypeController>(PlayerEvent.SWITCH_CURRENT_HORSE);
			BindController<UpdatePreviewNavigationStateController>(PreviewEvent.CHANGE_NAVIGATION_STATE);
			BindController<UpdatePreviewRotationStateController>(PreviewEvent.CHANGE_ROTATION_STATE);
			BindController<CleanPreviewedItemsController>(PreviewEvent.CLEAN_PREVIEWED_ITEMS);
			// Selecting an item and selecting a variant both go to the same previewed-item
			// controller.
			BindController<UpdateItemPreviewedController>(InventoryEvent.SELECT_ITEM);
			BindController<UpdateItemPreviewedController>(InventoryEvent.SELECT_VARIANT);

			// Customization
			BindController<StartBuyableHorseCustomizationController>(CustomizationEvent.START_BUYABLE_HORSE_CUSTOMIZATION);

			// Scene Rendering
			BindController<SceneRenderingInitializationController>(InitializationEvent.INIT_SCENE_RENDERING);

			// Customization Initialization
			BindController<CustomizationInitializationController>(InitializationEvent.INIT_CUSTOMIZATION_SETS);
			// All four customization data events go to one controller type. DispatchStartEvents
			// sends them in the order sets, mesh infos, texture infos, material infos.
			BindController<CustomizationInitializationController>(InitializationEvent.INIT_MESHINFOS);
			BindController<CustomizationInitializationController>(InitializationEvent.INIT_TEXTUREINFOS);
			BindController<CustomizationInitializationController>(InitializationEvent.INIT_MATERIALINFOS);

			//Customization
			BindController<CustomizeItemController>(CustomizationEvent.CUSTOMIZE_ITEM);
			BindController<ItemCustomizedController>(CustomizationEvent.ITEM_CUSTOMIZED);
			BindController<StartVisitingPaddockCustomizationController>(CustomizationEvent.START_CUSTOMIZATION);

			//Shader
			BindController<CustomizationShadersInitializationController>(CompositingEvent.INIT_SHADERS);

			//Inventory
			BindController<InventoryController>(InventoryEvent.EQUIP_ITEM);
			BindController<InventoryController>(InventoryEvent.EQUIP_VARIANT);
			BindController<InventoryController>(InventoryEvent.UNEQUIP_ITEM);
            BindController<AddInventoryItemController>(InventoryEvent.ADD_ITEM);
            BindController<RemoveInventoryItemController>(InventoryEvent.REMOVE_ITEM);
			BindController<UpdateInventoryDatabaseController>(InventoryEvent.UPDATE_PLAYER_INVENTORY_DATABASE);

			//InventoryUIController
			BindController<ChangeInventoryUIStateController>(InventoryUIEvent.CHANGE_GIFTBOX_MAIN_STATE);
			// The three main-state events here are also bound to UpdatePreviewTypeController, so a
			// main-state change reaches both controller types.
			BindController<ChangeInventoryUIStateController>(InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE);
			BindController<ChangeInventoryUIStateController>(InventoryUIEvent.CHANGE_STORE_MAIN_STATE);
			BindController<ChangeInventoryUIStateController>(InventoryUIEvent.CHANGE_GIFTBOX_SUB_STATE);
			BindController<ChangeInventoryUIStateController>(InventoryUIEvent.CHANGE_INVENTORY_SUB_STATE);
			BindController<ChangeInventoryUIStateController>(InventoryUIEvent.CHANGE_STORE_SUB_STATE);

			//InventoryInitializationController
			BindController<InventoryInitializationController>(InitializationEvent.INIT_PLAYER_INVENTORY);
			// Enabling and disabling item trading share one controller, which receives either
			// event name.
			BindController<TradingItemController>(InventoryEvent.DISABLE_ITEM_TRADING);
			BindController<TradingItemController>(InventoryEvent.ENABLE_ITEM_TRADING);

			// Player
			BindController<BuyingConfirmationController>(BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION);
			BindController<SwitchVisitedPaddockHorseController>(PlayerEvent.SWITCH_PADDOCK_HORSE);

			//Currency
			BindController<CurrencyInitializationController>(CurrencyEvent.INIT_CURRENCY);

			// User
			BindController<InitializeUserController>(UserInfoEvent.INIT_USER);
			BindController<CommonGameDataInitializationController>(UserEvent.CONNECT);
			// DispatchStartEvents does not send COMMON_DATA_ARE_SET, so this controller runs only
			// if something else raises that event.
			BindController<VisitingPaddockContextDataInitializationController>(ApplicationEvent.COMMON_DATA_ARE_SET);
			// Receives the MVCEvent<int> that DispatchStartEvents builds from _visitedPlayerId.
			BindController<SetPlayerVisitingController>(ApplicationEvent.SET_PLAYER_VISITING_ID);
			BindController<InitializeMetricController>(MetricEvent.RECEIVE_VISITING_JSON);
			BindController<InitializeTrophyController>(TrophyEvent.INITIALIZE);
			BindController<VisitingPaddockController>(VisitingPaddockEvent.VISIT);
			BindController<ChangeEnableNotificationController>(UserEvent.SET_ENABLE_NOTIFICATION);
			
			// Store
			BindController<StoreInitializationController>(StoreEvent.INITIALIZE_ITEMS);
			BindController<GetCyclicItemsController>(StoreEvent.GET_CYCLIC_ITEMS);
			BindController<RefreshCyclicItemsController>(StoreEvent.REFRESH_CYCLIC_ITEMS);
			BindController<UnlockCyclicItemController>(StoreEvent.UNLOCK_CYCLIC_ITEM);
			BindController<BuyCyclicItemController>(StoreEvent.BUY_CYCLIC_ITEM);
			BindController<BuyItemController>(StoreEvent.BUY_ITEM);

			BindController<UpdateHorseConfidenceController> (HorseEvent.UPDATE_CONFIDENCE);
			BindController<InitializeSkipTimerController> (ApplicationEvent.INIT_SKIP_TIMER);

			// Called last, so the scene-hooked bindings are added after every other model and
			// controller in Bind.
			BindApplication ();
		}

		/// <summary>
		/// Bind the services of the paddock
		/// </summary>
		/// @see Service
		public override void BindServices()
		{
			// Thirteen services are registered, in this order; the paddock rendering, network,
			// store, inventory and notification ones are not registered by the opening screen.
			RegisterService(new EnvironmnentRenderService());
			RegisterService(new UpdateService());
			RegisterService(new LoadAssetService());
			RegisterService(new RockRenderService());
			RegisterService(new NetworkService());
			RegisterService(new MSDKLeaderboardService());
			RegisterService(new MSDKPrimaryStoreService());
			RegisterService(new InventoryTransactionService());
			RegisterService(new ForceLoadingScreenService());
			RegisterService(new StartingApplicationService());
			RegisterService(new MusicService());
			RegisterService(new TrackingPlayerService());
			RegisterService(new NotificationService());
		}
         
		/// <summary>
		/// Binds ApplicationModel and the controllers whose HookScene chains tie an event to scene
		/// names. Each hook passes a scene name, a flag that is true in every call here, and a
		/// condition on the event.
		/// </summary>
		public void BindApplication()
		{
			// Application
            BindModelAsSingleton<ApplicationModel>();
            // PopupScene is hooked with a null condition, unlike the hooks below, which each test
            // the event.
            BindController<InitApplicationController>(ApplicationEvent.INIT_APPLICATION).HookScene("PopupScene", true, null);
			// Each condition casts the event to MVCEvent<ApplicationState>, so CHANGE_STATE must
			// carry that payload. For example, STORE matches only the StoreScene hook, and a state
			// outside the six listed matches none.
			BindController<ChangeApplicationStateController>(ApplicationEvent.CHANGE_STATE)
				.HookScene("CustomizationScene", true, (evt) => {return ((MVCEvent<ApplicationState>)evt).content == ApplicationState.CUSTOMIZATION;})
				.HookScene("GroomingScene", true, (evt) => {return ((MVCEvent<ApplicationState>)evt).content == ApplicationState.GROOMING;})
				.HookScene("StoreScene", true, (evt) => {return ((MVCEvent<ApplicationState>)evt).content == ApplicationState.STORE;})
				.HookScene("PaddockScene", true, (evt) => {return ((MVCEvent<ApplicationState>)evt).content == ApplicationState.PADDOCK;})
				.HookScene("GiftFromInventory", true, (evt) => {return ((MVCEvent<ApplicationState>)evt).content == ApplicationState.GIFT_FROM_INVENTORY;})
				.HookScene("GiftFromStore", true, (evt) => {return ((MVCEvent<ApplicationState>)evt).content == ApplicationState.GIFT_FROM_STORE;});
			
			// The conditions read LoadPaddockTerrainEvent.mapId. Ids 0 to 4 pick paddockMapName at
			// the same index, and id 5 picks paddockMapName[0] again, so maps 0 and 5 share a
			// scene name. paddockMapName needs at least five entries when BindApplication runs.
			BindController<SetPaddockTerrainController>(LoadPaddockTerrainEvent.LOAD_TERRAIN)
				.HookScene(PaddockModel.paddockMapName[0], true, (evt) => {return ((LoadPaddockTerrainEvent)evt).mapId == 0;})
				.HookScene(PaddockModel.paddockMapName[1], true, (evt) => {return ((LoadPaddockTerrainEvent)evt).mapId == 1;})
				.HookScene(PaddockModel.paddockMapName[2], true, (evt) => {return ((LoadPaddockTerrainEvent)evt).mapId == 2;})
				.HookScene(PaddockModel.paddockMapName[3], true, (evt) => {return ((LoadPaddockTerrainEvent)evt).mapId == 3;})
				.HookScene(PaddockModel.paddockMapName[4], true, (evt) => {return ((LoadPaddockTerrainEvent)evt).mapId == 4;})
				.HookScene(PaddockModel.paddockMapName[0], true, (evt) => {return ((LoadPaddockTerrainEvent)evt).mapId == 5;});
		}

		/// <summary>
		/// Dispatch the events that initialize the visited paddock.
		/// </summary>
		public override void DispatchStartEvents()
		{
			// Dispatch order: application init and skip timer first, then the visited id before
			// the user CONNECT, then shaders, scene rendering, customization data and store items.
			dispatcher.Dispatch(new MVCEvent(ApplicationEvent.INIT_APPLICATION));
			dispatcher.Dispatch(new MVCEvent(ApplicationEvent.INIT_SKIP_TIMER));
			// If the serialized field was left at -1, that is the id sent.
			dispatcher.Dispatch(new MVCEvent<int> (ApplicationEvent.SET_PLAYER_VISITING_ID, _visitedPlayerId));
			// Uses the CompositingEvent type and is handled by
			// CustomizationShadersInitializationController.
			dispatcher.Dispatch(new CompositingEvent(CompositingEvent.INIT_SHADERS));
			// Handled by CommonGameDataInitializationController, the same controller the opening
			// screen binds to CONNECT.
			dispatcher.Dispatch(new MVCEvent(UserEvent.CONNECT));
			// Handled by SceneRenderingInitializationController.
			dispatcher.Dispatch(new MVCEvent(InitializationEvent.INIT_SCENE_RENDERING));
			dispatcher.Dispatch(new MVCEvent(InitializationEvent.INIT_CUSTOMIZATION_SETS));
			dispatcher.Dispatch(new MVCEvent(InitializationEvent.INIT_MESHINFOS));
			dispatcher.Dispatch(new MVCEvent(InitializationEvent.INIT_TEXTUREINFOS));
			dispatcher.Dispatch(new MVCEvent(InitializationEvent.INIT_MATERIALINFOS));
			// Handled by StoreInitializationController.
			dispatcher.Dispatch(new MVCEvent(StoreEvent.INITIALIZE_ITEMS));
			// LightProbeSupportController receives ENABLE_LIGHTPROBES_SUPPORT with false as its
			// value.
			dispatcher.Dispatch(new ShaderEvent(ShaderEvent.ENABLE_LIGHTPROBES_SUPPORT, false));
		}
        /// <summary>
        /// Matches OpeningScreenContext.DispatchDestroyEvents call for call.
        /// </summary>
        public override void DispatchDestroyEvents()
        {
            // We need to clear the buttons because they use delegates.
            UniqueButtonManager.instance.Dispose();

            // No leak but we do not dispose them into the update()
            UniqueImageManager.instance.Dispose();
            UniqueTextManager.instance.Dispose();
            UniqueUIPartManager.instance.Dispose();
            PopupManager.instance.Dispose();
        }
	}
}
