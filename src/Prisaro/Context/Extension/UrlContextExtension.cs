using Ownion.Context;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// Plugs the game's web addresses into a context: their models, kept from one context to the next, and the
	/// controller that reads them on ApplicationEvent.INITIALIZE_URL.
	/// </summary>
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
