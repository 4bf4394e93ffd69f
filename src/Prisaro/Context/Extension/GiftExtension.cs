/*
 * Adds gift box and gift sending: it binds a singleton GiftBoxModel, binds controllers for gift
 * box actions, popups, sending, cancelling and navigation, and registers two services. Each event
 * has exactly one controller here, and it dispatches nothing at start.
 */
#region "Imports"
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
#endregion

namespace Prisaro.Context.Extension
{
	public class GiftExtension : AbstractContextExtension
	{
		#region "Public methods"
		public GiftExtension () : base()
		{
		}


		public override void BindExtensionControllers ()
		{
			// Gift box actions include discard, get, take, option changes, and quitting to other
			// items or to buy currency.
			this.BindController<DiscardGiftController>( GiftBoxEvent.DISCARD_GIFT );
			this.BindController<GetGiftItemsController>( GiftBoxEvent.GET_GIFT );
			this.BindController<TakeGiftController>( GiftBoxEvent.TAKE_GIFT );
			this.BindController<GiftboxOptionController>( GiftBoxEvent.CHANGE_OPTIONS );
			this.BindController<OpenSendGiftPopupController>( OpenSendGiftPopupEvent.OPEN_POPUP );
			this.BindController<OpenSendGiftConfirmationPopupController>( OpenSendGiftConfirmationPopupEvent.OPEN_POPUP );
			// SendGiftFromStoreEvent carries three events handled by different controllers:
			// SEND_GIFT, SEND_GIFT_CYCLIC and CANCEL. Inventory sending uses
			// SendGiftFromInventoryEvent instead.
			this.BindController<SendGiftItemFromStoreController>( SendGiftFromStoreEvent.SEND_GIFT );
			this.BindController<SendGiftItemFromInventoryController>( SendGiftFromInventoryEvent.SEND_GIFT );
			this.BindController<SendGiftItemFromCyclicShopController>( SendGiftFromStoreEvent.SEND_GIFT_CYCLIC );
			this.BindController<CancelSendGiftFromStoreController>( SendGiftFromStoreEvent.CANCEL );
			// SendGiftEvent.CANCEL and SendGiftFromStoreEvent.CANCEL are different events with
			// different cancel controllers.
			this.BindController<CancelSendGiftController>( SendGiftEvent.CANCEL );
			this.BindController<SetPannelForGiftingController>( SendGiftEvent.SET_PANNEL );
			this.BindController<ReturnToGiftController>( GiftBoxEvent.QUIT_OTHER_ITEMS );
			this.BindController<CancelSendGiftToBuyCurrencyController>( GiftBoxEvent.QUIT_TO_GET_CURRENCY );
		}

		public override void BindExtensionModels ()
		{
			this.BindModelAsSingleton<GiftBoxModel>();
		}

		public override void BindExtensionServices ()
		{
			this.RegisterService( new GiftNavigationService() );
			this.RegisterService( new GiftBoxService() );
		}
		#endregion
	}
}
