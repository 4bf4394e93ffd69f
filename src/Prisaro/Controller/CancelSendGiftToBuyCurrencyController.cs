using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class CancelSendGiftToBuyCurrencyController : AbstractController
	{
		private GiftBoxModel _giftBoxModel;

		public override void CreationComplete()
		{
			_giftBoxModel = GetModel<GiftBoxModel>();
		}

		public override void Execute()
		{
			_giftBoxModel.ClearSendGift();
			_giftBoxModel.sendGiftStopped.Execute(true);
			Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.STORE));
		}
	}
}
