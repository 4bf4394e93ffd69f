/*
 * Adds dialog handling: it binds a singleton DialogModel and dialog controllers, and at start
 * dispatches INIT_DIALOG straight away rather than through the start-event queue.
 */
#region "Imports"
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
#endregion

namespace Prisaro.Context.Extension
{
	public class DialogExtension : AbstractContextExtension
	{
		#region "Public methods"
		public DialogExtension ()
		{
		}


		public override void BindExtensionModels ()
		{
			this.BindModelAsSingleton<DialogModel>();
		}

		public override void BindExtensionControllers ()
		{
			// DialogController serves four dialog events. Only the START_DIALOG binding is hooked
			// to "DialogScene", and that hook has no predicate, so the hook applies to every
			// START_DIALOG.
			this.BindController<InitDialogController>( DialogEvent.INIT_DIALOG );
			this.BindController<DialogController>( DialogEvent.START_DIALOG ).HookScene( "DialogScene", true );
			this.BindController<DialogController>( DialogEvent.END_DIALOG );
			this.BindController<DialogController>( DialogEvent.NEXT_LINE );
			this.BindController<DialogController>( DialogEvent.LAST_LINE_REACHED );
		}

		public override void BindExtensionServices ()
		{
		}

		public override void DispatchStartEvents (Dispatcher dispatcher)
		{
			// Dispatched immediately, so INIT_DIALOG runs before any queued start events.
			dispatcher.Dispatch( new DialogEvent( DialogEvent.INIT_DIALOG ) );
		}
		#endregion
	}
}
