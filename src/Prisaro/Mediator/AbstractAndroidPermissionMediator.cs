/*
 * Base for mediators that ask Android for one permission through a Java plugin class. A subclass
 * sets _androidPermission before calling base.Initialize. Initialize renames the GameObject and
 * then asks the plugin to check the permission. The plugin's string replies are handled by the
 * private callback methods. A granted check lets the permission service proceed at once. Otherwise
 * the subclass shows information popups whose buttons call RequestRequiredPermission,
 * ExitApplication or OpenApplicationSettingsPage. Later replies route to PermissionGranted,
 * PermissionDenied or PermissionDeniedAndDontAskAgain.
 */
using Prisaro.Asset;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.View;
using Ownion.Mediator;
using OwnionLang.Model;
using UIManager;
using UnityEngine;

namespace Prisaro.Mediator
{
    public abstract class AbstractAndroidPermissionMediator : AbstractMediator
    {
        /// <summary>
        /// Replies are compared against PERMISSION_GRANTED only; any other message, including
        /// PERMISSION_DENIED, counts as not granted.
        /// </summary>
        protected readonly string PERMISSION_GRANTED = "PERMISSION_GRANTED";
        protected readonly string PERMISSION_DENIED = "PERMISSION_DENIED";
        /// <summary>
        /// Name given to this GameObject before any plugin call, so replies have a fixed target
        /// object.
        /// </summary>
        protected readonly string ANDROID_PERMISSION_GRANTER = "AndroidPermissionGranter";
        /// <summary>
        /// Resources path of the translations asset that subclasses load for their popups.
        /// </summary>
        protected readonly string ANDROID_PERMISSION_POPUP_TRANSLATIONS = "AssetsLibrary/AndroidPermissionPopupTranslations";

        protected AndroidPermissionService _androidPermissionService;
        protected LangModel _langModel;
        /// <summary>
        /// Set by the subclass before base.Initialize and passed to the plugin as an int.
        /// </summary>
        protected AndroidPermissionService.AndroidPermission _androidPermission;

        public override void Initialize()
        {
            _androidPermissionService = GetService<AndroidPermissionService>();
            _langModel = GetModel<LangModel>();
            // Runs after the service and lang model are fetched, because the reply callbacks use
            // them.
            CheckAndroidPermissions();
        }

        private void CheckAndroidPermissions()
        {
            // Renamed before the plugin call so the object already carries the expected name when
            // a reply comes back.
            gameObject.name = ANDROID_PERMISSION_GRANTER;
            AndroidJavaClass androidPermissionGranterClass = new AndroidJavaClass("com.valdemex.hfx.unityplugins.AndroidPermissionGranter");
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // The current Unity activity is passed to every plugin call as its Android context.
            AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            androidPermissionGranterClass.CallStatic("checkPermissions", activity, (int)_androidPermission);
        }

        /// <summary>
        /// Reply to checkPermissions. If granted it proceeds without showing any popup and without
        /// destroying this object; otherwise it hands over to the subclass's information popup.
        /// </summary>
        private void CheckPermissionsCallback(string message)
        {
            Debug.Log("[HA][AndroidPermissionGranter] Called PermissionRequestDeniedCallback " + message);
            bool isGranted = message == PERMISSION_GRANTED;
            if (isGranted)
            {
                Debug.Log("[HA][AndroidPermissionGranter] Called permissionRequestCallbackInternal permission granted");
                _androidPermissionService.Proceed();
            }
            else
            {
                ShowPermissionInformationPopup();
            }
        }

        /// <summary>
        /// Empty by default; subclasses push their explanation popup here.
        /// </summary>
        protected virtual void ShowPermissionInformationPopup()
        {
        }

        /// <summary>
        /// The int parameter matches the popup signal handler signature and is unused; this asks
        /// the plugin to show the system request for the same permission.
        /// </summary>
        protected void RequestRequiredPermission(int value){
            Debug.Log("[HA] RequestRequiredPermission Started");
            AndroidJavaClass androidPermissionGranterClass = new AndroidJavaClass("com.valdemex.hfx.unityplugins.AndroidPermissionGranter");
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            androidPermissionGranterClass.CallStatic("grantPermission", activity, (int) _androidPermission);
            Debug.Log("[HA] RequestRequiredPermission Finished");
        }

        /// <summary>
        /// Reply to grantPermission: an exact PERMISSION_GRANTED match leads to PermissionGranted,
        /// and anything else leads to PermissionDenied.
        /// </summary>
        private void PermissionRequestCallbackInternal(string message)
        {
            Debug.Log("[HA][AndroidPermissionGranter] Called permissionRequestCallbackInternal " + message);
            bool isGranted = message == PERMISSION_GRANTED;
            if (isGranted)
            {
                Debug.Log("[HA][AndroidPermissionGranter] Called permissionRequestCallbackInternal permission granted");
                PermissionGranted();
            }
            else
            {
                Debug.Log("[HA][AndroidPermissionGranter] Called permissionRequestCallbackInternal permission not granted");
                PermissionDenied();
            }
        }

        /// <summary>
        /// Closes the top popup, lets the service proceed, then destroys this GameObject, which
        /// ends the flow.
        /// </summary>
        protected void PermissionGranted()
        {
            PopupManager.instance.PopView();
            _androidPermissionService.Proceed();

            Destroy(gameObject);
        }

        /// <summary>
        /// Empty by default, so a plain denial does nothing unless a subclass overrides it.
        /// </summary>
        protected virtual void PermissionDenied()
        {
        }

        private void PermissionRequestDeniedCallback(string message)
        {
            Debug.Log("[HA][AndroidPermissionGranter] Called PermissionRequestDeniedCallback " + message);
            PermissionDenied();
        }

        private void PermissionRequestDontAskAgainCallback(string message)
        {
            Debug.Log("[HA][AndroidPermissionGranter] Called PermissionRequestDeniedCallback " + message);
            PermissionDeniedAndDontAskAgain();
        }

        /// <summary>
        /// Each subclass decides what happens once the user has denied the request and chosen not
        /// to be asked again.
        /// </summary>
        protected abstract void PermissionDeniedAndDontAskAgain();

        /// <summary>
        /// The int parameter only matches the popup signal handler signature.
        /// </summary>
        protected void ExitApplication(int value)
        {
            Application.Quit();
        }

        /// <summary>
        /// Closes the popup, opens the app settings page through the plugin, then quits the
        /// application right away.
        /// </summary>
        protected void OpenApplicationSettingsPage(int value)
        {
            PopupManager.instance.PopView();
            AndroidJavaClass androidPermissionGranterClass = new AndroidJavaClass("com.valdemex.hfx.unityplugins.AndroidPermissionGranter");
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            androidPermissionGranterClass.CallStatic("goToSettings", activity);
            ExitApplication(0);
        }

        private void Update()
        {

        }

    }
}
