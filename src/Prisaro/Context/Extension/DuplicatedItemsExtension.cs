/*
 * Adds the duplicated-item check: it binds one controller to CHECK_DUPLICATED_ITEMS, registers a
 * DuplicatedItemsService, and at start queues that check with its StartEventOrderEnum position.
 */
#region "Imports"
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type.Enum;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
using UnityEngine;
#endregion

namespace Prisaro.Context.Extension
{
	public class DuplicatedItemsExtension : AbstractContextExtension
	{
		#region "Public methods"
		public DuplicatedItemsExtension () : base()
		{
		}


		public override void BindExtensionControllers ()
		{
			this.BindController<CheckDuplicatedItemController>( ApplicationEvent.CHECK_DUPLICATED_ITEMS );
		}

		public override void BindExtensionModels ()
		{
		}

		public override void BindExtensionServices ()
		{
			// The service is created locally and handed to RegisterService, which makes it the
			// same as passing a new instance inline.
			DuplicatedItemsService service = new DuplicatedItemsService();

			this.RegisterService( service );
		}

		public override void DispatchStartEvents (Dispatcher dispatcher)
		{
			// Queued rather than dispatched, so the check runs in the order given by
			// StartEventOrderEnum.CHECK_DUPLICATED_ITEMS relative to the other queued start
			// events.
			dispatcher.Dispatch( new StartingApplicationEvent( StartingApplicationEvent.ENQUEUE_START_EVENT, new MVCEvent( ApplicationEvent.CHECK_DUPLICATED_ITEMS ), StartEventOrderEnum.CHECK_DUPLICATED_ITEMS ) );
		}
		#endregion
	}
}
