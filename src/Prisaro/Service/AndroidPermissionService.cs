/*
 * Starts an Android permission request by creating a new GameObject that carries the mediator for
 * the chosen permission. It keeps the caller's callback so Proceed can invoke it later. Start
 * switches the service to the FIXE_UPDATE mode, and Update and Stop do nothing.
 */
using System;
using Prisaro.Mediator;
using Ownion.Service;
using UnityEngine;

namespace Prisaro.Service
{
	/// <summary>
	/// Android permission service.
	/// </summary>
	public class AndroidPermissionService : AbstractService
	{
		/// <summary>
		/// The permission granted callback.
		/// </summary>
		private Action<bool> _onPermissionGranted;

		public enum AndroidPermission { WRITE_EXTERNAL_STORAGE, ACCESS_COARSE_LOCATION };

		#region ABSTRACTSERVICE_BEHAVIOUR

		override public void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.FIXE_UPDATE);
		}

		#endregion ABSTRACTSERVICE_BEHAVIOUR

		#region PUBLIC FUNCTIONS

		/// <summary>
		/// Checks the permission.
		/// </summary>
		/// <param name="onPermissionGranted">On permission granted.</param>
		/// <param name="androidPermission">Android permission.</param>
		public void CheckPermission(Action<bool> onPermissionGranted, AndroidPermission androidPermission)
		{
			// Only one callback is kept, so a second request replaces the first callback before it
			// runs.
			_onPermissionGranted = onPermissionGranted;
			GameObject permissionGameObject = new GameObject();
			if (androidPermission == AndroidPermission.WRITE_EXTERNAL_STORAGE)
			{
				permissionGameObject.AddComponent<AndroidPermissionStorageMediator>();
			}
			else if (androidPermission == AndroidPermission.ACCESS_COARSE_LOCATION)
			{
				permissionGameObject.AddComponent<AndroidPermissionGPSMediator>();
			}
		}

		public void Proceed()
		{
			// Always reports false. Calling it before CheckPermission throws
			// NullReferenceException because no callback is stored.
			_onPermissionGranted(false);
		}

		#endregion PUBLIC FUNCTIONS

		#region ABSTRACTSERVICE_BEHAVIOUR

		override public void Update()
		{

		}

		override public void Stop()
		{

		}

		#endregion ABSTRACTSERVICE_BEHAVIOUR
	}
}
