/*
 * Adds grooming by binding a non-singleton GroomingModel and three controllers for cleaning, reset
 * and full clean. It has no services and no start events.
 */
#region "Imports"
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
#endregion

namespace Prisaro.Context.Extension
{
	public class GroomingExtension : AbstractContextExtension
	{
		#region "Public methods"

		public GroomingExtension () : base()
		{
		}


		public override void BindExtensionModels ()
		{
			this.BindModel<GroomingModel >();
		}

		public override void BindExtensionControllers ()
		{
			this.BindController<GroomingController >( GroomingEvent.CLEANING );
			this.BindController<ResetGroomingController >( GroomingEvent.RESET );
			this.BindController<FullyCleanGroomingController >( GroomingEvent.FULLY_CLEAN );
		}

		public override void BindExtensionServices ()
		{
		}

		/// <summary>
		/// Overridden with an empty body, so no grooming event is sent at start.
		/// </summary>
		public override void DispatchStartEvents (Dispatcher dispatcher)
		{
		}
		#endregion
	}
}
