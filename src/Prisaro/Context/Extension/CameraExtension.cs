/*
 * Adds camera handling to a context by binding a non-singleton CameraModel and camera controllers.
 * It registers no services and dispatches nothing at start.
 */
#region "Imports"
using UnityEngine;
using Ownion.Context;
using Ownion.Service;
using Ownion.EventDispatcher;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Controller;
using Signal;
using Prisaro.Service;
#endregion

namespace Prisaro.Context.Extension
{
	public class CameraExtension : AbstractContextExtension
	{
		#region "Public methods"
		public CameraExtension ()
		{
		}

		public override void BindExtensionModels ()
		{
			// Bound with BindModel rather than as a singleton.
			this.BindModel<CameraModel>();
		}

		public override void BindExtensionControllers ()
		{
			// CameraController handles five events (setting change, freeze, reset, and on and off
			// bridge). Registering, activating and saving pictures each have a separate
			// controller.
			this.BindController<CameraController>( CameraEvent.CHANGE_SETTING );
			this.BindController<CameraController>( CameraEvent.FREEZE );
			this.BindController<CameraController>( CameraEvent.RESET );
			this.BindController<CameraController>( CameraEvent.ON_BRIDGE );
			this.BindController<CameraController>( CameraEvent.OFF_BRIDGE );
			this.BindController<RegisterCameraController>( CameraEvent.REGISTER_CAMERA );
			this.BindController<ActiveCameraController>( CameraEvent.ACTIVE_CAMERA );
			this.BindController<SavePictureController>( CameraEvent.SAVE_PICTURE );
		}

		public override void BindExtensionServices ()
		{
		}
		#endregion
	}
}
