using Ownion.Context;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	public class SocialConnectExtension : AbstractContextExtension
	{
		public override void BindExtensionModels()
		{
			BindModelAsSingleton<FacebookModel>();
		}

		public override void BindExtensionControllers()
		{
			BindController<MobileNetworkConnectController>(MobileNetworkConnectionEvent.CONNECTION_ENDED);
			BindController<MobileNetworkSyncController>(MobileNetworkConnectionEvent.SYNC_ACCOUNT);
			BindController<MobileNetworkLougoutController>(MobileNetworkConnectionEvent.LOGOUT_ENDED);
		}
	}
}
