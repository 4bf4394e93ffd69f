using Ownion.Context;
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
		}
	}
}
