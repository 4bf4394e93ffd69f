/*
 * Shows the result popup for an in-app purchase. It pushes the popup view and picks title and
 * content translations for a cancelled, succeeded or failed purchase. It then loads the texts,
 * puts the current horse name into the content, and waits for the popup's validate signal to pop
 * it again. The view is kept in a field, so the handler unbinds and closes the popup from the
 * latest Execute.
 */
using Ownion.Controller;
using Prisaro.View;
using Prisaro.Model;
using Prisaro.Event;
using UIManager;
using OwnionLang.Model;
using OwnionLang.Type;

namespace Prisaro.Controller
{
	public class InAppPurchasePopupController : AbstractController
	{ 
		private InAppPurchasePopup _view;

		private LangModel _langModel;

		private HorsesModel _horsesModel;

		private string _playerNameKey = string.Empty;
		private string _currentHorseNameKey = string.Empty;

		public InAppPurchasePopupController()
		{

		}

		public override void CreationComplete()
		{
			_langModel = GetModel<LangModel>();
			_horsesModel = GetModel<HorsesModel>();

			// Builds each placeholder token by putting the key name in place of % in the delimiter
			// pattern; Execute rebuilds the same tokens.
			_playerNameKey = DialogModel.TRANSLATE_KEY_DELIMITER.Replace("%", DialogModel.TRANSLATE_KEY_PLAYER_NAME);
			_currentHorseNameKey = DialogModel.TRANSLATE_KEY_DELIMITER.Replace("%", DialogModel.TRANSLATE_KEY_CURRENT_HORSE_NAME);
		}

		public override void Execute()
		{


			InAppPurchaseEvent evt = GetEvent<InAppPurchaseEvent>();

			_view = PopupManager.instance.PushView(ViewType.ABSTRACTINAPPPURCHASEPOPUP) as InAppPurchasePopup;



			TranslationTuple titleTuple = null;
			TranslationTuple contentTuple = null;
			// If User cancel
			if (evt.isCanceled)
			{
				// Cancellation takes precedence, and isConsumed is checked only when the purchase
				// was not cancelled.
				titleTuple = _view.translations.CANCEL_TITLE_TUPLE;
				contentTuple = _view.translations.CANCEL_CONTENT_TUPLE;
			}
			else
			{
				// A purchase that was neither cancelled nor consumed shows the error texts.
				titleTuple = evt.isConsumed ? _view.translations.SUCCESS_TITLE_TUPLE : _view.translations.ERROR_TITLE_TUPLE;
				contentTuple = evt.isConsumed ? _view.translations.SUCCESS_CONTENT_TUPLE : _view.translations.ERROR_CONTENT_TUPLE;
			}

			string titleText = _langModel.GetText(_langModel.LoadFileFromName(titleTuple.file), titleTuple.key);
			string contentText = _langModel.GetText(_langModel.LoadFileFromName(contentTuple.file), contentTuple.key);

			_playerNameKey = DialogModel.TRANSLATE_KEY_DELIMITER.Replace("%", DialogModel.TRANSLATE_KEY_PLAYER_NAME);
			_currentHorseNameKey = DialogModel.TRANSLATE_KEY_DELIMITER.Replace("%", DialogModel.TRANSLATE_KEY_CURRENT_HORSE_NAME);

			// The substitution is skipped when there is no horse model or no current horse,
			// leaving the placeholder in the text.
			if (_horsesModel != null && _horsesModel.GetCurrentHorse() != null) {
				contentText = contentText.Replace (_currentHorseNameKey, _horsesModel.GetCurrentHorse().name);
			}

			_view.Fill(titleText, contentText);


			_view.validateSignal.Bind(ValidateHandler);
		}

		private void ValidateHandler(int popupId)
		{
			// Unbinds before popping, so this handler runs once per popup.
			_view.validateSignal.Unbind(ValidateHandler);

			PopupManager.instance.PopView();
		}

		public override void Reset()
		{
		
		}
	}
}
