using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;

namespace Prisaro.Controller
{
	/// <summary>
	/// Starts the application: asset bundles, urls, then the device registration that signs the player in.
	/// </summary>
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
