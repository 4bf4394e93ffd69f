using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ScratchTicketTimerEndedController : AbstractController
	{
		public override void Execute()
		{
			ScratchTicketModel scratchTicketModel = GetModel<ScratchTicketModel>();
			bool isGolden = GetEvent<ScratchTicketEvent>().isInAppPurchase;

			scratchTicketModel.timers[isGolden ? 0 : 1] = -1;
			scratchTicketModel.timerSkipped.Execute(isGolden);
		}
	}
}
