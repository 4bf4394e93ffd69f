using Json.Parser;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;

namespace Prisaro.Context.Extension
{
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
			this.BindController<CheckTimedPackController>(TimedPackEvent.CHECK_TIMED_PACK);
		}

		public override void DispatchStartEvents(Dispatcher dispatcher)
		{
			dispatcher.Dispatch(new MVCEvent<JSON>(TimedPackEvent.TIMED_PACK_INITIALIZATION, null));
			dispatcher.Dispatch(new StartingApplicationEvent(StartingApplicationEvent.ENQUEUE_START_EVENT, new TimedPackEvent(TimedPackEvent.CHECK_TIMED_PACK, TimedPackModel.TimedPackOrigin.START), StartEventOrderEnum.CHECK_TIMED_PACK));
		}
	}
}
