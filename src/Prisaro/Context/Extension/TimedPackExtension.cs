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
	/// Plugs the timed packs into a context: their model, the controllers that read the game's timed packs, ask
	/// the server for the pack offered to the player (now, or after a main quest), and report a pack bought on
	/// the platform's store to the server; at start, the timed packs are read.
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
			this.BindController<GetCurrentTimedPackController>(TimedPackEvent.GET_CURRENT_ITEM_PACK);
			this.BindController<CheckQuestTimedPackController>(TimedPackEvent.CHECK_QUEST_PACK);
		}

		public override void DispatchStartEvents(Dispatcher dispatcher)
		{
			dispatcher.Dispatch(new MVCEvent<JSON>(TimedPackEvent.TIMED_PACK_INITIALIZATION, null));
		}
	}
}
