using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;

namespace Prisaro.Controller
{
	public class InitApplicationController : AbstractController
	{
		public override void Execute()
		{
			Dispatcher.Dispatch(new MVCEvent(InitializationEvent.INIT_ASSET_BUNDLES));
			Dispatcher.Dispatch(new MVCEvent(ApplicationEvent.INITIALIZE_URL));
			Dispatcher.Dispatch(new MVCEvent(MSDKRegistrationEvent.MSDK_REGISTRATION));
		}
	}
}
