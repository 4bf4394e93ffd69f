/*
 * Shows the inventory screen's child objects while the application is in either customization
 * state and hides them otherwise. On showing, it activates the paddock camera and moves the
 * preview container onto that camera's position and rotation. Initialize fetches the application
 * and camera models, ModelsReady subscribes to application state changes and applies the current
 * state at once, and Destroy removes that subscription. When the paddock camera is not registered
 * yet, activation waits one frame through a coroutine.
 */
using System.Collections;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Ownion.Event;
using Ownion.Mediator;
using UnityEngine;
using Prisaro.Event;

namespace Prisaro.Controller
{
    [AddComponentMenu("Scripts/Prisaro/Mediator/GUI/Inventory/InventoryUIMediator")]
    public class InventoryUIMediator : AbstractMediator
    {
        [SerializeField]
        private GameObject _previewContainerGO;

        #region Models

        private ApplicationModel _applicationModel;
        private CameraModel _cameraModel;
        #endregion

        /// <summary>
        /// True while the children are shown, so a change between the two customization states does
        /// not show them or activate the camera again.
        /// </summary>
        private bool _isActive;

        public override void Initialize()
        {
            _applicationModel = GetModel<ApplicationModel>();
            _cameraModel = WaitModel<CameraModel>();
        }

        public override void Destroy()
        {
            // The HasCallback check lets Destroy run even when ModelsReady never bound the
            // handler.
            if (_applicationModel != null && _applicationModel.applicationStateChanged.HasCallback(ApplicationModelChangedHandler))
            {
                _applicationModel.applicationStateChanged.Unbind(ApplicationModelChangedHandler);
            }
        }

        public override void ModelsReady()
        {
            _applicationModel.applicationStateChanged.Bind(ApplicationModelChangedHandler);
            // Applies the state that is already current, since the binding only reports later
            // changes.
            ApplicationModelChangedHandler(_applicationModel.applicationState);
        }

        private void ApplicationModelChangedHandler(ApplicationState state)
        {
            if (!_isActive && (state == ApplicationState.CUSTOMIZATION || state == ApplicationState.FIRST_CUSTOMIZATION))
            {
                foreach (Transform child in transform)
                {
                    child.gameObject.SetActive(true);
                }
                if (_cameraModel.GetCamera(UniqueCameraId.PADDOCK) == null)
                {
                    // The paddock camera is not registered yet, so activation is tried again one
                    // frame later.
                    StartCoroutine(LateActivateCamera());
                }
                else
                {
                    ActivateCamera();
                }
                _isActive = true;
            }
            else if (_isActive && (state != ApplicationState.CUSTOMIZATION && state != ApplicationState.FIRST_CUSTOMIZATION))
            {
                foreach (Transform child in transform)
                {
                    child.gameObject.SetActive(false);
                }
                _isActive = false;
            }
        }

        private IEnumerator LateActivateCamera()
        {
            yield return null;
            ActivateCamera();
        }

        private void ActivateCamera()
        {
			Dispatcher.Dispatch(new CameraEvent(CameraEvent.ACTIVE_CAMERA, UniqueCameraId.PADDOCK));
            Camera camera = _cameraModel.GetCamera(UniqueCameraId.PADDOCK);
            // Only position and rotation are copied; the preview container's scale stays as it is.
            _previewContainerGO.transform.position = camera.transform.position;
            _previewContainerGO.transform.rotation = camera.transform.rotation;
        }

    }
}
