using Ownion.Context;
using Prisaro.Controller;
using Prisaro.Event;

namespace Prisaro.Context.Extension
{
	public class ScratchTicketExtension : AbstractContextExtension
	{
		public ScratchTicketExtension(int sceneId) : base()
		{
		}

		public override void BindExtensionControllers()
		{
			BindController<InitializeScratchTicketController>(ScratchTicketEvent.INITIALIZE);
			BindController<PurchaseScratchTicketController>(ScratchTicketEvent.PURCHASE);
			BindController<ScratchTicketScratchedController>(ScratchTicketEvent.SCRATCHED);
			BindController<SkipScratchTicketTimerController>(ScratchTicketEvent.SKIP);
			BindController<ScratchTicketTimerEndedController>(ScratchTicketEvent.SKIP_TIMER_ENDED);
		}
	}
}
