using Json.Parser;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// Plugs the timed packs into a context: their model, the controllers that read the game's timed packs and
	/// report a pack bought on the platform's store to the server; at start, the timed packs are read.
	/// </summary>
	public class TimedPackExtension : AbstractContextExtension
	{
		public TimedPackExtension() : base()
		{
		}

		public override void BindExtensionModels()
		{
			this.BindModel<TimedPackModel>();
		}

		public override void BindExtensionControllers()
		{
			this.BindController<InitializeTimedPackController>(TimedPackEvent.TIMED_PACK_INITIALIZATION);
			this.BindController<PurchaseTimedPackController>(TimedPackEvent.PURCHASE);
		}

		public override void DispatchStartEvents(Dispatcher dispatcher)
		{
			dispatcher.Dispatch(new MVCEvent<JSON>(TimedPackEvent.TIMED_PACK_INITIALIZATION, null));
		}
	}
}
