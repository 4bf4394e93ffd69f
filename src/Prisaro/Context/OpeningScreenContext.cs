/*
 * Sets up the opening screen. Bind locks rotation to landscape, plugs the context extensions and
 * binds the shared models. It also binds the controllers that answer loading, start-up, user,
 * achievement, asset bundle and Facebook events. BindServices registers this screen's services.
 * DispatchStartEvents starts the application with a single INIT_APPLICATION event, and
 * DispatchDestroyEvents disposes the UI manager singletons when the context is torn down. All of
 * these are overrides of AbstractContext hooks.
 */
using UnityEngine;
using Ownion.Context;
using Ownion.MVC;
using Ownion.Event;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro;
using Prisaro.Service;
using Prisaro.Context.Extension;
using Ownion.Network;
using UIManager;
using Prisaro.Interface;

namespace Prisaro.Context
{
	/// <summary>
	/// Registers the component under Scripts/Prisaro/Context in Unity's Add Component menu.
	/// </summary>
	[AddComponentMenu("Scripts/Prisaro/Context/OpeningScreenContext")]
    public class OpeningScreenContext : AbstractContext
    {
        /// <summary>
        /// Bind loading objects.
        /// </summary>
        public override void Bind()
        {
			// AutoRotation lets the device pick among the orientations enabled below. Only the two
			// landscape ones are turned on, so the screen turns between landscape left and right
			// and never to portrait.
			Screen.orientation = ScreenOrientation.AutoRotation;
            bool val = true;
            Screen.autorotateToLandscapeRight = val;
            Screen.autorotateToLandscapeLeft = val;
            val = false;
            Screen.autorotateToPortraitUpsideDown = val;
            Screen.autorotateToPortrait = val;

            // Texts are read from under the JSON/OutputText/ path, in the language returned by
            // LangContextExtension.GetDefaultLang.
            PlugExtension(new LangContextExtension("JSON/OutputText/", LangContextExtension.GetDefaultLang())); 
            PlugExtension(new UIContextExtension());
            PlugExtension(new NetworkExtension());
            PlugExtension(new CurrencyExtension());
			PlugExtension(new VideoRewardedExtension());
            PlugExtension(new MobileAppTrackingExtension());
            PlugExtension(new AuthenticationExtension());
            PlugExtension(new SocialConnectExtension());
            PlugExtension(new UrlContextExtension());
            PlugExtension(new TrackingExtension());

            // Models
            BindModelAsSingleton<ApplicationModel>();
            // ApplicationModel, UserModel, AchievementModel and SceneRenderingModel are singletons
            // in VisitingPaddockContext too. LoadingModel and StartingApplicationModel below use
            // plain BindModel in both contexts.
            BindModelAsSingleton<CurrencyModel>();
            BindModelAsSingleton<UserModel>();
            BindModelAsSingleton<WishListModel>();
            BindModelAsSingleton<AchievementModel>();
            BindModelAsSingleton<CompetitionModel>();
            BindModelAsSingleton<SceneRenderingModel>();
            BindModel<LoadingModel>();
            BindModel<StartingApplicationModel>();

            // Assets
            BindController<LoadSceneController>(LoadingSceneEvent.LOAD_SCENE);
            BindController<LoadPlayerCurrentMapSceneController>(LoadingSceneEvent.LOAD_CURRENT_MAP_SCENE);

            // Loading screen
            BindController<LoadingScreenController>(LoadingScreenEvent.LOADED);
            // One controller type is bound to all three loading-screen events, and
            // ForceLoadingScreenController likewise handles both force-loading events below.
            BindController<LoadingScreenController>(LoadingScreenEvent.LOADING);
            BindController<LoadingScreenController>(LoadingScreenEvent.ALL_LOADED);
            BindController<ForceLoadingScreenController>(ForceLoadingScreenEvent.FORCE_LOADING);
            BindController<ForceLoadingScreenController>(ForceLoadingScreenEvent.FORCE_LOADING_ENDING);
            // Start Application
            BindController<EnqueueStartEventController>(StartingApplicationEvent.ENQUEUE_START_EVENT);
            BindController<DequeueStartEventController>(StartingApplicationEvent.DEQUEUE_START_EVENT);

            // Application
            BindController<ChangeApplicationStateController>(ApplicationEvent.CHANGE_STATE);
            // INIT_APPLICATION is the only event DispatchStartEvents sends, so
            // InitApplicationController is where start-up begins in this context.
            BindController<InitApplicationController>(ApplicationEvent.INIT_APPLICATION);

            // User
            BindController<CommonGameDataInitializationController>(UserEvent.CONNECT);
            // CONNECT above goes to the shared game data initialization, while user info, wish
            // list, account reset and notification settings each get their own controller.
            BindController<InitializeUserController>(UserInfoEvent.INIT_USER);
            BindController<WishListInitializationController>(WishListEvent.INITIALIZE_WISHLIST);
            BindController<ResetUserController>(UserEvent.RESET_ACCOUNT);
            BindController<ChangeEnableNotificationController>(UserEvent.SET_ENABLE_NOTIFICATION);
            
            // Achievement
            BindController<InitializeAchievementController>(AchievementEvent.INITIALIZE);

            // Assetbundle
            BindController<InitializeAssetBundleController>(InitializationEvent.INIT_ASSET_BUNDLES);

            // Facebook
            BindController<FacebookExtractController>(FacebookEvent.FACEBOOK_EXTRACT);
            BindController<FacebookSyncController>(FacebookEvent.FACEBOOK_SYNC);
            // Although it is listed with the Facebook bindings, this controller answers
            // ApplicationEvent.RESET_GAME_DATA, not a Facebook event.
            BindController<ResetDataForNewPlayerController>(ApplicationEvent.RESET_GAME_DATA);
            BindController<FacebookAccountSelectionController>(FacebookEvent.FACEBOOK_UPDATE);
        }

        /// <summary>
        /// Bind the services of the opening screen
        /// </summary>
        /// @see Service
        public override void BindServices()
        {
            // VisitingPaddockContext registers the leaderboard, force-loading,
            // starting-application, load-asset and music services as well. AssetBundleService and
            // AndroidPermissionService are registered only by this screen.
            RegisterService(new MSDKLeaderboardService());
            RegisterService(new ForceLoadingScreenService());
            RegisterService(new StartingApplicationService());
            RegisterService(new AssetBundleService());
            RegisterService(new LoadAssetService());
            RegisterService(new MusicService());
            RegisterService(new AndroidPermissionService());
        }

        /// <summary>
        /// Dispatch the event that initializes the application.
        /// </summary>
        public override void DispatchStartEvents()
        {
            // A plain MVCEvent with no payload is enough, because InitApplicationController is
            // bound to this event name in Bind.
            dispatcher.Dispatch(new MVCEvent(ApplicationEvent.INIT_APPLICATION));
        }
        /// <summary>
        /// Adds nothing to the base behaviour; the focus flag is passed straight through.
        /// </summary>
        public override void OnApplicationFocus(bool focusStatus)
        {
            base.OnApplicationFocus(focusStatus);
        }
        public override void DispatchDestroyEvents()
        {
            // We need to clear the buttons because they use delegates.
            UniqueButtonManager.instance.Dispose();

            // No leak but we do not dispose them into the update()
            UniqueImageManager.instance.Dispose();
            // VisitingPaddockContext.DispatchDestroyEvents makes the same five disposals, so keep
            // both lists in step when a manager is added.
            UniqueTextManager.instance.Dispose();
            UniqueUIPartManager.instance.Dispose();
            PopupManager.instance.Dispose();
        }
    }
}
