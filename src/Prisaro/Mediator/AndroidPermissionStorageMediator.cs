/*
 * Requests write external storage access through the base permission flow, using a
 * storage-specific content text. PermissionDenied is not overridden, so a plain denial keeps the
 * information popup open. In the don't-ask-again case, validate opens the settings page and cancel
 * quits, so both buttons end the application.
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
    public class AndroidPermissionStorageMediator : AbstractAndroidPermissionMediator
    {
        public override void Initialize()
        {
            // Must be set before base.Initialize, which passes it to the plugin straight away.
            _androidPermission = AndroidPermissionService.AndroidPermission.WRITE_EXTERNAL_STORAGE;
            base.Initialize();
        }

        protected override void ShowPermissionInformationPopup()
        {
            StandardPopup popup = (StandardPopup)PopupManager.instance.PushView(PopupList.ANDROID_PERMISSION_INFORMATION_POPUP);

            // The asset is loaded, read for two file and key pairs, and unloaded before the popup
            // texts are set.
            AndroidPermissionPopupTranslations permissionStorageInformationPopupTranslations = Resources.Load<AndroidPermissionPopupTranslations>(ANDROID_PERMISSION_POPUP_TRANSLATIONS);
            string titleText = _langModel.GetText(
                _langModel.LoadFileFromName(permissionStorageInformationPopupTranslations.INFORMATION_DEVICE_TITLE_TUPLE.file),
                permissionStorageInformationPopupTranslations.INFORMATION_DEVICE_TITLE_TUPLE.key);
            string popupContentText = _langModel.GetText(
                _langModel.LoadFileFromName(permissionStorageInformationPopupTranslations.INFORMATION_DEVICE_STORAGE_CONTENT_TUPLE.file),
                permissionStorageInformationPopupTranslations.INFORMATION_DEVICE_STORAGE_CONTENT_TUPLE.key);

            Resources.UnloadAsset(permissionStorageInformationPopupTranslations);

            popup.UpdateText(InformativePopupTranslations.TITLE, titleText.ToUpper());
            popup.UpdateText(InformativePopupTranslations.CONTENT, popupContentText);
            popup.validateSignal.Bind(RequestRequiredPermission);
        }

        protected override void PermissionDeniedAndDontAskAgain()
        {
            PopupManager.instance.PopView();

            // Uses the same popup id as the location mediator, but here validate opens settings
            // and cancel exits the app.
            StandardPopup popup = (StandardPopup)PopupManager.instance.PushView(PopupList.AUTO_LOCGATION_SERVICE_POPUP_DEACTIVATED);
            popup.validateSignal.Bind(OpenApplicationSettingsPage);
            popup.cancelSignal.Bind(ExitApplication);
        }
    }
}
