/*
 * Shows the store screen's children when the application enters STORE and hides them when it
 * leaves. _isActive prevents repeated notifications from redoing the work. On entering, it
 * activates the store camera and moves the preview container to the camera's position and
 * rotation. If CameraModel has no store camera yet, activation waits one frame in a coroutine.
 * ModelsReady binds the state callback and applies the current state at once.
 */
using UnityEngine;
using Ownion.Event;
using Ownion.EventDispatcher;
using Ownion.Mediator;
using Prisaro.Event;
using Prisaro.Type.Enum;
using Prisaro.Type;
using Prisaro.Model;
using Prisaro.View;
using System.Collections;
using Prisaro.Service;
using Prisaro.Helper;

namespace Prisaro.Mediator
{

	
	[AddComponentMenu("Scripts/Prisaro/Mediator/GUI/Store/StoreUIMediator")]
	public class StoreUIMediator : AbstractMediator
	{
		[SerializeField]
		private GameObject _previewContainerGO;

		private ApplicationModel _applicationModel = null;
		private CameraModel _cameraModel = null;

		private bool _isActive;

		public StoreUIMediator()
		{
			
		}
		
		public override void Initialize()
		{	
			_applicationModel = GetModel<ApplicationModel>();
			_cameraModel = WaitModel<CameraModel>();
			
		}
		public override void Destroy()
		{	
			if(_applicationModel != null && _applicationModel.applicationStateChanged.HasCallback(ApplicationModelChangedHandler) == true)
				_applicationModel.applicationStateChanged.Unbind(ApplicationModelChangedHandler);
		}
		
		public override void ModelsReady()
		{
			_applicationModel.applicationStateChanged.Bind(ApplicationModelChangedHandler);
			ApplicationModelChangedHandler(_applicationModel.applicationState);
		}

		/// <summary>
		/// Reacts only to transitions: entering STORE while inactive, or leaving it while active.
		/// </summary>
		public void ApplicationModelChangedHandler(ApplicationState state)
		{
			if(_isActive == false  && state == ApplicationState.STORE)
			{
				for(int i = 0;i < transform.childCount;++i)
				{
					transform.GetChild(i).gameObject.SetActive(true);
				}
				
				if(_cameraModel.GetCamera(UniqueCameraId.STORE) == null)
				{
					StartCoroutine(LateActivateCamera());
				}
				else
				{
					ActivateCamera();
				}

				_isActive = true;
			}
			else if(_isActive == true  && state != ApplicationState.STORE)
			{
				for(int i = 0;i < transform.childCount;++i)
				{
					transform.GetChild(i).gameObject.SetActive(false);
				}

				_isActive = false;
			}
		}
		
		/// <summary>
		/// Yields one frame, then activates, by which time the store camera is expected to be
		/// registered.
		/// </summary>
		private IEnumerator LateActivateCamera ()
		{
			yield return null;

			ActivateCamera();
		}
		
		/// <summary>
		/// The dispatch comes first so the camera is active before its transform is copied.
		/// </summary>
		private void ActivateCamera()
		{
			Dispatcher.Dispatch(new CameraEvent(CameraEvent.ACTIVE_CAMERA, UniqueCameraId.STORE));
			
			Camera storeCamera = _cameraModel.GetCamera(UniqueCameraId.STORE);
			
			_previewContainerGO.transform.position = storeCamera.transform.position;
			_previewContainerGO.transform.rotation = storeCamera.transform.rotation;
		}
	}
}
