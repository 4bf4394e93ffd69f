using Ownion.Context;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// Social networks: Facebook and the mobile networks (Google Play, Game Center).
	/// </summary>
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
