/*
 * Binds a non-singleton InputModel and registers an InputService instance, with no controllers.
 */
#region "Imports"
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Ownion.Context;
#endregion

namespace Prisaro.Context.Extension
{
	public class InputExtension : AbstractContextExtension
	{
		#region "Public methods"
		public InputExtension () : base()
		{
		}


		public override void BindExtensionModels ()
		{
			this.BindModel<InputModel>();
		}

		public override void BindExtensionControllers ()
		{
		}

		public override void BindExtensionServices ()
		{
			this.RegisterService( new InputService() );
		}
		#endregion
	}
}
