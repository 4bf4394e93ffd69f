/*
 * Sets up the customization scene by plugging language, UI, network and camera extensions, binding
 * models and binding controllers to the events they handle. It then registers rendering, loading,
 * music and start-up services. At start it dispatches a fixed run of initialization events, then
 * switches the application state to SELECT_GENDER. Several events are bound to more than one
 * controller, and one controller can serve several events. The CHANGE_STATE binding is also hooked
 * to the "Paddock_Coast" scene through a predicate that only matches SELECT_GENDER. On destroy it
 * only disposes the popup manager.
 */
#region "Imports"
using Prisaro.Context.Extension;
using Prisaro.Controller;
using Prisaro.Controller.Customization;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Model.Customization;
using Prisaro.Service;
using Prisaro.Type.Enum;
using Ownion.Context;
using UIManager.Navigation;
#endregion

namespace Prisaro.Context
{
	[UnityEngine.AddComponentMenu("Scripts/Prisaro/Context/CustomizationContext")]
	public class CustomizationContext : AbstractContext
	{
		public CustomizationContext () : base ()
		{
		}

		/// <summary>
		/// Plugs extensions first, before this context's own models and controllers are bound.
		/// </summary>
		public override void Bind ()
		{
			// Text is read from under "JSON/OutputText/". The starting language comes from
			// GetDefaultLang, which falls back to EN_US when the system language is not in
			// PrisaroLangModel.LANGS.
			this.PlugExtension( new LangContextExtension( "JSON/OutputText/", LangContextExtension.GetDefaultLang() ) );
			this.PlugExtension( new UIContextExtension() );
			this.PlugExtension( new NetworkExtension() );
			this.PlugExtension( new CameraExtension() );

			// Models bound with BindModelAsSingleton form one group; those bound with plain
			// BindModel below form another.
			this.BindModelAsSingleton<ApplicationModel>();
			this.BindModelAsSingleton<CustomizationModel>();
			this.BindModelAsSingleton<HorsesModel>();
			this.BindModelAsSingleton<InventoryModel>();
			this.BindModelAsSingleton<SceneRenderingModel>();
			this.BindModelAsSingleton<ShaderModel>();
			this.BindModelAsSingleton<UserModel>();
			
			// InputModel is bound here directly, since InputExtension, which also binds it, is not
			// plugged into this context.
			this.BindModel<CompositingModel>();
			this.BindModel<EnvironmentFxModel>();
			this.BindModel<InputModel>();
			this.BindModel<InventoryUIModel>();
			this.BindModel<PreviewModel>();
			this.BindModel<LoadingModel>();
			this.BindModel<StartingApplicationModel>();

			this.BindController<InitApplicationController>( ApplicationEvent.INIT_APPLICATION );
			
			this.BindController<LoadSceneController>( LoadingSceneEvent.LOAD_SCENE );
			this.BindController<LoadPlayerCurrentMapSceneController>( LoadingSceneEvent.LOAD_CURRENT_MAP_SCENE );

			// One controller type serves all three loading-screen events, so it must tell them
			// apart by the event it receives.
			this.BindController<LoadingScreenController>( LoadingScreenEvent.LOADED );
			this.BindController<LoadingScreenController>( LoadingScreenEvent.LOADING );
			this.BindController<LoadingScreenController>( LoadingScreenEvent.ALL_LOADED );

			this.BindController<ForceLoadingScreenController>( ForceLoadingScreenEvent.FORCE_LOADING );
			this.BindController<ForceLoadingScreenController>( ForceLoadingScreenEvent.FORCE_LOADING_ENDING );
			
			// Extensions queue their start events through ENQUEUE_START_EVENT along with a
			// StartEventOrderEnum value, and these two controllers handle queuing and dequeuing.
			this.BindController<EnqueueStartEventController>( StartingApplicationEvent.ENQUEUE_START_EVENT );
			this.BindController<DequeueStartEventController>( StartingApplicationEvent.DEQUEUE_START_EVENT );
			
			this.BindController<CustomizationShadersInitializationController>( CompositingEvent.INIT_SHADERS );
			this.BindController<FogController>( FogEvent.SET_FOG_PARAMETERS );
			this.BindController<SceneRenderingInitializationController>( InitializationEvent.INIT_SCENE_RENDERING );
			// CustomizationInitializationController handles four init events, and
			// DispatchStartEvents sends them in this order: sets, mesh infos, texture infos,
			// material infos.
			this.BindController<CustomizationInitializationController>( InitializationEvent.INIT_CUSTOMIZATION_SETS );
			this.BindController<CustomizationInitializationController>( InitializationEvent.INIT_MESHINFOS );
			this.BindController<CustomizationInitializationController>( InitializationEvent.INIT_TEXTUREINFOS );
			this.BindController<CustomizationInitializationController>( InitializationEvent.INIT_MATERIALINFOS );

			this.BindController<InitializeUserController>( UserInfoEvent.INIT_USER);
			this.BindController<HorsesInitializationController>( InitializationEvent.INIT_HORSES );
			this.BindController<InventoryInitializationController>( InitializationEvent.INIT_PLAYER_INVENTORY );
			// UserEvent.CONNECT is the last init event that DispatchStartEvents sends before the
			// state change.
			this.BindController<CommonGameDataInitializationController>( UserEvent.CONNECT );

			this.BindController<CompositingController>( CompositingEvent.COMPOSITE_HORSE );
			this.BindController<CompositingController>( CompositingEvent.COMPOSITE_RIDER );

			// UpdatePreviewTypeController is bound to seven events. CHANGE_STATE also goes to
			// ChangeApplicationStateController, and CHANGE_INVENTORY_MAIN_STATE also goes to
			// ChangeInventoryUIStateController.
			this.BindController<UpdatePreviewTypeController>( ApplicationEvent.CHANGE_STATE );
			this.BindController<UpdatePreviewTypeController>( InventoryUIEvent.CHANGE_GIFTBOX_MAIN_STATE );
			this.BindController<UpdatePreviewTypeController>( InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE );
			this.BindController<UpdatePreviewTypeController>( InventoryUIEvent.CHANGE_STORE_MAIN_STATE );
			this.BindController<UpdatePreviewTypeController>( PreviewEvent.CHANGE_PREVIEW_TYPE );
			this.BindController<UpdatePreviewTypeController>( PlayerEvent.SWITCH_PADDOCK_HORSE );
			this.BindController<UpdatePreviewTypeController>( PlayerEvent.SWITCH_CURRENT_HORSE );
			this.BindController<UpdatePreviewNavigationStateController>( PreviewEvent.CHANGE_NAVIGATION_STATE );
			this.BindController<UpdatePreviewRotationStateController>( PreviewEvent.CHANGE_ROTATION_STATE );
			this.BindController<CleanPreviewedItemsController>( PreviewEvent.CLEAN_PREVIEWED_ITEMS );
			// InventoryEvent.SELECT_ITEM is also bound to UpdateInventoryItemsNewStatesController
			// and SelectInventoryItemController further down, so one dispatch reaches all three.
			this.BindController<UpdateItemPreviewedController>( InventoryEvent.SELECT_ITEM );
			this.BindController<UpdateItemPreviewedController>( InventoryEvent.SELECT_VARIANT );

			this.BindController<StartBuyableHorseCustomizationController>( CustomizationEvent.START_BUYABLE_HORSE_CUSTOMIZATION );

			this.BindController<GenderController>( GenderEvent.CHANGE_GENDER );
			this.BindController<ForceCustomizationController>( ForceCustomizationEvent.FORCE_CUSTOMIZATION );
			this.BindController<CustomizeItemController>( CustomizationEvent.CUSTOMIZE_ITEM );
			this.BindController<ItemCustomizedController>( CustomizationEvent.ITEM_CUSTOMIZED );
			this.BindController<StartCustomizationController>( CustomizationEvent.START_CUSTOMIZATION );
			this.BindController<UnCustomizeItemController>( CustomizationEvent.UNCUSTOMIZE_ITEM );

			this.BindController<PlayerNameController>( UserEvent.SET_PLAYER_NAME );
			this.BindController<HorseNameController>( HorseEvent.SET_HORSE_NAME );

			// InventoryEvent.EQUIP_ITEM also reaches UpdateInventoryItemsNewStatesController.
			this.BindController<InventoryController>( InventoryEvent.EQUIP_ITEM );
			this.BindController<InventoryController>( InventoryEvent.EQUIP_VARIANT );
			this.BindController<InventoryController>( InventoryEvent.UNEQUIP_ITEM );

			this.BindController<CustomizationItemSelectionController>( InventoryEvent.DISABLE_ITEM_SELECTION );
			this.BindController<CustomizationItemSelectionController>( InventoryEvent.ENABLE_ITEM_SELECTION );

			this.BindController<UpdateInventoryDatabaseController>( InventoryEvent.UPDATE_HORSE_INVENTORY_DATABASE );
			this.BindController<UpdateInventoryDatabaseController>( InventoryEvent.UPDATE_PLAYER_INVENTORY_DATABASE );
			this.BindController<UpdateInventoryDatabaseController>( InventoryEvent.UPDATE_RIDER_INVENTORY_DATABASE );

			this.BindController<UpdateInventoryItemsNewStatesController>( InventoryEvent.EQUIP_ITEM );
			this.BindController<FreeColorVariantController>( InventoryEvent.FREE_VARIANT );
			this.BindController<UpdateInventoryItemsNewStatesController>( InventoryEvent.SELECT_ITEM );
			this.BindController<SelectInventoryItemController>( InventoryEvent.SELECT_ITEM );
			this.BindController<ChangeInventoryUIStateController>( InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE );
			this.BindController<ChangeInventoryUIStateController>( InventoryUIEvent.CHANGE_INVENTORY_SUB_STATE );
			// InventoryUIEvent.SELECT_ITEM is a separate event from InventoryEvent.SELECT_ITEM,
			// but both reach SelectInventoryItemController.
			this.BindController<SelectInventoryItemController>( InventoryUIEvent.SELECT_ITEM );
			this.BindController<UpdateColorVariantController>( InventoryUIEvent.UPDATE_COLORVARIANTS );

			// The "Paddock_Coast" hook is attached to this binding only, and its predicate decides
			// which CHANGE_STATE dispatches it applies to.
			this.BindController<ChangeApplicationStateController>( ApplicationEvent.CHANGE_STATE ).
				HookScene( "Paddock_Coast", true, delegate( Ownion.Event.IEvent evt )
				{
					// The cast requires every CHANGE_STATE event to be an
					// MVCEvent<ApplicationState>, or an InvalidCastException is thrown. For
					// example, the start dispatch carrying SELECT_GENDER returns true, while any
					// other state returns false.
					return ((Ownion.Event.MVCEvent<ApplicationState >)evt).content == ApplicationState.SELECT_GENDER;
				});
		}

		/// <summary>
		/// Each service is registered as a fresh instance created here.
		/// </summary>
		public override void BindServices ()
		{
			this.RegisterService( new AvatarShadowRenderService() );
			this.RegisterService( new CompositingService() );
			this.RegisterService( new EnvironmnentRenderService() );
			this.RegisterService( new ForceLoadingScreenService() );
			this.RegisterService( new LoadAssetService() );
			this.RegisterService( new MusicService() );
			this.RegisterService( new RockRenderService() );
			this.RegisterService( new StartingApplicationService() );
		}

		/// <summary>
		/// Init events go out in a fixed sequence, and the state change to SELECT_GENDER comes
		/// last, after all initialization has been dispatched.
		/// </summary>
		public override void DispatchStartEvents ()
		{
			dispatcher.Dispatch( new Ownion.Event.MVCEvent( ApplicationEvent.INIT_APPLICATION ) );
			// INIT_SHADERS is sent as a CompositingEvent, whereas the others use a plain MVCEvent.
			dispatcher.Dispatch( new CompositingEvent( CompositingEvent.INIT_SHADERS ) );
			dispatcher.Dispatch( new Ownion.Event.MVCEvent( InitializationEvent.INIT_SCENE_RENDERING ) );
			dispatcher.Dispatch( new Ownion.Event.MVCEvent( InitializationEvent.INIT_CUSTOMIZATION_SETS ) );
			dispatcher.Dispatch( new Ownion.Event.MVCEvent( InitializationEvent.INIT_MESHINFOS ) );
			dispatcher.Dispatch( new Ownion.Event.MVCEvent( InitializationEvent.INIT_TEXTUREINFOS ) );
			dispatcher.Dispatch( new Ownion.Event.MVCEvent( InitializationEvent.INIT_MATERIALINFOS ) );
			dispatcher.Dispatch( new Ownion.Event.MVCEvent( UserEvent.CONNECT ) );

			// This dispatch carries SELECT_GENDER, so it satisfies the "Paddock_Coast" hook
			// predicate set in Bind.
			dispatcher.Dispatch( new Ownion.Event.MVCEvent<ApplicationState>( ApplicationEvent.CHANGE_STATE, ApplicationState.SELECT_GENDER ) );
		}

		public override void DispatchDestroyEvents ()
		{
			// Disposes the shared PopupManager instance and dispatches no events.
			UIManager.PopupManager.instance.Dispose();
		}
	}
}
