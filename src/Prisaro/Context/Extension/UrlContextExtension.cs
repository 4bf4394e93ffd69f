using Ownion.Context;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	public class UrlContextExtension : AbstractContextExtension
	{
		public override void BindExtensionModels()
		{
			BindModelAsSingleton<URLModel>();
			BindModelAsSingleton<URLNotBundledModel>();
		}

		public override void BindExtensionControllers()
		{
			BindController<InitializeURLController>(ApplicationEvent.INITIALIZE_URL);
		}
	}
}
