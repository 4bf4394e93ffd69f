using Ownion.Context;
using Prisaro.Controller;
using Prisaro.Event;

namespace Prisaro.Context.Extension
{
	public class ScratchTicketExtension : AbstractContextExtension
	{
		private int _sceneId;

		public ScratchTicketExtension(int sceneId) : base()
		{
			_sceneId = sceneId;
		}

		public override void BindExtensionControllers()
		{
			BindController<InitializeScratchTicketController>(ScratchTicketEvent.INITIALIZE);
			BindController<PurchaseScratchTicketController>(ScratchTicketEvent.PURCHASE);
			BindController<ScratchTicketScratchedController>(ScratchTicketEvent.SCRATCHED);
		}
	}
}
