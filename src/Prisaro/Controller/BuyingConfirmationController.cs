using Ownion.Controller;
using Ownion.Type;
using Prisaro.Event;
using Prisaro.Type.Enum;
using UIManager;

namespace Prisaro.Controller
{
	public class BuyingConfirmationController : AbstractController
	{
		public static readonly string TITLE_TEXT = "Title";
		public static readonly string CONTENT_TEXT = "Content";
		public static readonly string PRICE_TEXT = "Price";

		private BuyingConfirmationEvent _confirmationEvent;
		private AbstractPopupView _popup;

		public override void Execute()
		{
			_confirmationEvent = GetEvent<BuyingConfirmationEvent>();

			_popup = PopupManager.instance.PushView((int)PopUpNames.BUYING_CONFIRMATION);
			_popup.RegisterContent();
			_popup.UpdateText(TITLE_TEXT, _confirmationEvent.title);
			_popup.UpdateText(CONTENT_TEXT, _confirmationEvent.content);
			_popup.UpdateText(PRICE_TEXT, _confirmationEvent.price.amount.ToString());

			if (_confirmationEvent.timer != null)
			{
				_confirmationEvent.timer.ticked.Bind(TimerTickedHandler);
			}
			_popup.validateSignal.Bind(ValidateHandler);
			_popup.cancelSignal.Bind(CancelHandler);
		}

		private void TimerTickedHandler(Timer timer)
		{
			_popup.UpdateText(PRICE_TEXT, SkipTimer.GetPrice((int)(timer.time - timer.totalTime)).ToString());
		}

		private void ValidateHandler(int popupId)
		{
			BuyingConfirmationEvent confirmationEvent = Close();
			if (confirmationEvent.onValidated != null)
			{
				confirmationEvent.onValidated(popupId);
			}
		}

		private void CancelHandler(int popupId)
		{
			BuyingConfirmationEvent confirmationEvent = Close();
			if (confirmationEvent.onCancelled != null)
			{
				confirmationEvent.onCancelled(popupId);
			}
		}

		private BuyingConfirmationEvent Close()
		{
			BuyingConfirmationEvent confirmationEvent = _confirmationEvent;
			if (confirmationEvent.timer != null)
			{
				confirmationEvent.timer.ticked.Unbind(TimerTickedHandler);
			}
			_confirmationEvent = null;
			_popup = null;
			PopupManager.instance.PopView();
			return confirmationEvent;
		}
	}
}
