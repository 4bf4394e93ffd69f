/*
 * Routes ApplicationEvent.DEBUG_LOG to a controller and registers DebugLogOnServerService as a
 * singleton.
 */
#region "Imports"
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Service;
using Ownion.Context;
using Ownion.EventDispatcher;
using Ownion.Event;
#endregion

namespace Prisaro.Context.Extension
{
	public class DebugLogOnServerExtension : AbstractContextExtension
	{
		#region "Public methods"
		public DebugLogOnServerExtension () : base()
		{
		}


		public override void BindExtensionModels ()
		{
		}

		public override void BindExtensionControllers ()
		{
			this.BindController<DebugLogOnServerController>( ApplicationEvent.DEBUG_LOG );
		}

		public override void BindExtensionServices ()
		{
			// Registered by type as a singleton, unlike the other extensions, which pass in a new
			// instance.
			this.RegisterServiceAsSingleton<DebugLogOnServerService>();
		}
		#endregion
	}
}
