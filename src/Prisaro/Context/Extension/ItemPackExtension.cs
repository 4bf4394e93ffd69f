/*
 * Binds ConsumeItemPackController to CONSUME_ITEM_PACK and registers an ItemPackService instance.
 * It has no models and does nothing at start.
 */
#region "Imports"
using Prisaro.Controller;
using Prisaro.Service;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
using Prisaro.Event;
#endregion

namespace Prisaro.Context.Extension
{
	public class ItemPackExtension : AbstractContextExtension
	{
		#region "Public methods"
		public ItemPackExtension () : base()
		{
		}


		public override void BindExtensionControllers ()
		{
			this.BindController<ConsumeItemPackController>( ConsumeItemPackEvent.CONSUME_ITEM_PACK );
		}

		public override void BindExtensionModels ()
		{
		}

		public override void BindExtensionServices ()
		{
			this.RegisterService( new ItemPackService() );
		}

		/// <summary>
		/// Left empty, so consuming packs only happens in response to dispatched events.
		/// </summary>
		public override void DispatchStartEvents (Dispatcher dispatcher)
		{
		}
		#endregion
	}
}
