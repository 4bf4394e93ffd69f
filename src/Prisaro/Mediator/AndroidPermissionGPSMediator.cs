/*
 * Requests coarse location access through the base permission flow and supplies its popups. A
 * non-granted check shows a localized information popup whose confirm button requests the
 * permission. A plain denial just closes the top popup. A don't-ask-again denial replaces it with
 * a deactivated popup that either closes or opens the app settings page.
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
    public class AndroidPermissionGPSMediator : AbstractAndroidPermissionMediator
    {
        public override void Initialize()
        {
            // Must be set before base.Initialize, which passes it to the plugin straight away.
            _androidPermission = AndroidPermissionService.AndroidPermission.ACCESS_COARSE_LOCATION;
            base.Initialize();
        }

        protected override void ShowPermissionInformationPopup()
        {
            StandardPopup popup = (StandardPopup)PopupManager.instance.PushView(PopupList.ANDROID_PERMISSION_INFORMATION_POPUP);

            // The translations asset is read for two file and key pairs and then unloaded; the
            // texts have already been fetched as strings.
            AndroidPermissionPopupTranslations permissionGPSInformationPopupTranslations = Resources.Load<AndroidPermissionPopupTranslations>(ANDROID_PERMISSION_POPUP_TRANSLATIONS);
            string titleText = _langModel.GetText(
                _langModel.LoadFileFromName(permissionGPSInformationPopupTranslations.INFORMATION_DEVICE_TITLE_TUPLE.file),
                permissionGPSInformationPopupTranslations.INFORMATION_DEVICE_TITLE_TUPLE.key);
            string popupContentText = _langModel.GetText(
                _langModel.LoadFileFromName(permissionGPSInformationPopupTranslations.INFORMATION_GPS_ACCESS_CONTENT_TUPLE.file),
                permissionGPSInformationPopupTranslations.INFORMATION_GPS_ACCESS_CONTENT_TUPLE.key);

            Resources.UnloadAsset(permissionGPSInformationPopupTranslations);

            // The title is upper-cased and the content is left as written.
            popup.UpdateText(InformativePopupTranslations.TITLE, titleText.ToUpper());
            popup.UpdateText(InformativePopupTranslations.CONTENT, popupContentText);
            popup.validateSignal.Bind(RequestRequiredPermission);
        }

        protected override void PermissionDenied()
        {
            PopupManager.instance.PopView();
        }

        protected override void PermissionDeniedAndDontAskAgain()
        {
            PopupManager.instance.PopView();

            // Cancel opens settings, which also quits through the base class; validate only closes
            // the popup.
            StandardPopup popup = (StandardPopup)PopupManager.instance.PushView(PopupList.AUTO_LOCGATION_SERVICE_POPUP_DEACTIVATED);
            popup.validateSignal.Bind(LeaveFeature);
            popup.cancelSignal.Bind(OpenApplicationSettingsPage);
        }

        /// <summary>
        /// The int parameter is unused; it closes the popup and leaves this GameObject alive.
        /// </summary>
        private void LeaveFeature(int value)
        {
            PopupManager.instance.PopView();
        }
    }
}
