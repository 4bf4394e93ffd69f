using Ownion.Controller;
using Ownion.Event;
using Ownion.Type;
using OwnionLang.Model;
using Prisaro.Asset;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Prisaro.View;
using UIManager;

namespace Prisaro.Controller
{
	public class BuyingConfirmationController : AbstractController
	{
		public static readonly string TITLE_TEXT = "Title";
		public static readonly string CONTENT_TEXT = "Content";
		public static readonly string PRICE_TEXT = "Price";
		private static readonly string CURRENCY_NAME_VAR = "{:currencyName}";

		private BuyingConfirmationEvent _confirmationEvent;
		private AbstractPopupView _popup;

		public override void Execute()
		{
			_confirmationEvent = GetEvent<BuyingConfirmationEvent>();

			_popup = PopupManager.instance.PushView((int)PopUpNames.BUYING_CONFIRMATION);
			_popup.RegisterContent();
			_popup.UpdateText(TITLE_TEXT, _confirmationEvent.title);
			_popup.UpdateText(CONTENT_TEXT, _confirmationEvent.content);
			_popup.UpdateText(PRICE_TEXT, Cost().ToString());

			if (_confirmationEvent.timer != null)
			{
				_confirmationEvent.timer.ticked.Bind(TimerTickedHandler);
			}
			_popup.validateSignal.Bind(ValidateHandler);
			_popup.cancelSignal.Bind(CancelHandler);
		}

		private void TimerTickedHandler(Timer timer)
		{
			_popup.UpdateText(PRICE_TEXT, Cost().ToString());
		}

		private int Cost()
		{
			if (_confirmationEvent.timer != null)
			{
				return SkipTimer.GetPrice((int)(_confirmationEvent.timer.time - _confirmationEvent.timer.totalTime));
			}
			uint discount = _confirmationEvent.storeItem != null ? _confirmationEvent.storeItem.discount : 0;
			return _confirmationEvent.price.Discounted(discount);
		}

		private void ValidateHandler(int popupId)
		{
			CurrencyModel currencyModel = GetModel<CurrencyModel>();
			bool hardCurrency = _confirmationEvent.timer != null || _confirmationEvent.price.isHardCurrency;
			if ((hardCurrency ? currencyModel.hardCurrency : currencyModel.softCurrency) < Cost())
			{
				CancelHandler(popupId);
				ShowGetCurrencyPopup(hardCurrency);
				return;
			}
			BuyingConfirmationEvent confirmationEvent = Close();
			if (confirmationEvent.onValidated != null)
			{
				confirmationEvent.onValidated(popupId);
			}
		}

		private void ShowGetCurrencyPopup(bool hardCurrency)
		{
			LangModel langModel = GetModel<LangModel>();
			GetCurrencyPopup popup = (GetCurrencyPopup)PopupManager.instance.PushView((int)PopUpNames.GET_CURRENCY);
			GetCurrencyTranslations translations = popup.currencyTranslations;
			OwnionLang.Type.TranslationTuple currency = hardCurrency ? translations.HARD_CURRENCY_TUPLE : translations.SOFT_CURRENCY_TUPLE;
			string currencyName = langModel.GetText(langModel.LoadFileFromName(currency.file), currency.key);
			popup.RegisterContent();
			popup.UpdateText("Title", langModel.GetText(langModel.LoadFileFromName(translations.GET_CURRENCY_TITLE_TUPLE.file), translations.GET_CURRENCY_TITLE_TUPLE.key).Replace(CURRENCY_NAME_VAR, currencyName).ToUpper());
			popup.UpdateText("ContentText", langModel.GetText(langModel.LoadFileFromName(translations.GET_CURRENCY_CONTENT_TUPLE.file), translations.GET_CURRENCY_CONTENT_TUPLE.key).Replace(CURRENCY_NAME_VAR, currencyName));
			popup.validateSignal.Bind(GetCurrencyHandler);
			popup.cancelSignal.Bind(CloseGetCurrencyHandler);
		}

		private void GetCurrencyHandler(int popupId)
		{
			PopupManager.instance.PopView();
			Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.STORE));
		}

		private void CloseGetCurrencyHandler(int popupId)
		{
			PopupManager.instance.PopView();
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
