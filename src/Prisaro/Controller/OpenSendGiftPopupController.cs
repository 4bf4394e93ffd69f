using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Starts a gift to the event's receiver (with the item the event offers, if any): the player stops while
	/// the gift popup is open.
	/// </summary>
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
