using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	public class MapExtension : AbstractContextExtension
	{
		public override void BindExtensionModels()
		{
			BindModel<MapModel>();
			BindModel<HiddenCollectibleModel>();
		}

		public override void BindExtensionControllers()
		{
			BindController<InitializeHiddenCollectibleController>(InitHiddenCollectibleEvent.INIT);
			BindController<InitializeMapController>(MapEvent.INITIALIZE);
		}

		public override void DispatchStartEvents(Dispatcher dispatcher)
		{
			dispatcher.Dispatch(new MVCEvent(MapEvent.INITIALIZE));
		}
	}
}
