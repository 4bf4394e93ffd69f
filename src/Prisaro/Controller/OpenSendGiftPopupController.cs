using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class OpenSendGiftPopupController : AbstractController
	{
		private GiftBoxModel _giftBoxModel;

		public override void CreationComplete()
		{
			_giftBoxModel = GetModel<GiftBoxModel>();
		}

		public override void Execute()
		{
			OpenSendGiftPopupEvent popupEvent = GetEvent<OpenSendGiftPopupEvent>();
			_giftBoxModel.giftReceiver = popupEvent.receiver;
			_giftBoxModel.itemToOffer = popupEvent.preselectedItem;
			_giftBoxModel.slotToOffer = -1;
			Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, true));
			_giftBoxModel.sendGiftStarted.Execute(true);
		}
	}
}
