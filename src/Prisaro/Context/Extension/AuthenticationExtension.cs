/*
 * Adds device registration and user profile support: it binds one controller to the
 * MSDK_REGISTRATION event and registers two MSDK service instances, with no models.
 */
#region "Imports"
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Service;
using Ownion.Context;
using Ownion.EventDispatcher;
#endregion

namespace Prisaro.Context.Extension
{
	public class AuthenticationExtension : AbstractContextExtension
	{
		#region "Public methods"
		public AuthenticationExtension ()
		{
		}


		public override void BindExtensionControllers ()
		{
			this.BindController<MSDKDeviceRegistrationController>( MSDKRegistrationEvent.MSDK_REGISTRATION );
		}

		public override void BindExtensionModels ()
		{
		}

		public override void BindExtensionServices ()
		{
			this.RegisterService( new MSDKService() );
			// Same RegisterService call as the previous line, written without the this qualifier.
			RegisterService( new MSDKUserProfileService() );
		}
		#endregion
	}
}
