/*
 * Shows the player's pending timed pack offer as a popup, then runs its countdown and purchase
 * flow. Execute peeks the model's next player timed pack. If there is none, or it has already
 * expired, no popup is shown and the start-up queue is advanced instead. Otherwise
 * OpenTimedPackPopup fills the item slots in a fixed order (soft currency, hard currency, horse,
 * then items), shows the price and power-up amounts, and starts a one-second timer; when that
 * timer stops, the pack is removed and the popup closed. Validate starts a store purchase whose
 * canceled, released and consumed handlers are bound and unbound as a set, while _buttonEnable
 * gates both popup buttons against repeated presses.
 */
using System;
using System.Collections.Generic;
using UIManager;
using UnityEngine;
using Json.Parser;
using Ownion;
using Ownion.Controller;
using Ownion.Event;
using Ownion.Type;
using Ownion.Model;
using Prisaro;
using Prisaro.Asset;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.View;
using Ownion.Log;
using OwnionLang.Model;
using OwnionLang.Type;

namespace Prisaro.Controller
{
	public class CheckTimedPackController : AbstractController
	{
		private TimedPackModel _timedPackModel;
		private StartingApplicationModel _startingApplicationModel;
		private InventoryModel _inventoryModel;
		private UserModel _userModel;
		private LangModel _langModel;
		private HorsesModel _horsesModel;

		/// <summary>
		/// Pack entry peeked from the model in Execute; its serverEndDate sets how long the
		/// countdown runs.
		/// </summary>
		private PlayerTimedPack _playerTimedPack;

		Dictionary<string, string> _parameters = new Dictionary<string, string>();

		private LoadAssetService _loadAssetService;
		private MSDKPrimaryStoreService _msdkPrimaryStoreService;
		private NetworkService _networkService;

		/// <summary>
		/// Created each time the popup opens; Clear disposes its signals and stops it, so Clear
		/// must only run after OpenTimedPackPopup has set it.
		/// </summary>
		private Timer _packTimer;

		/// <summary>
		/// Null until the popup is pushed and again after Clear; EnableTimedPackPopupButton only
		/// touches the UI while this is non-null.
		/// </summary>
		private TimedPackPopup _popup;
		private TimedPack _timedPack;
		private ItemPack _itemPack;
		
		private bool _transactionSucceed;
		private int _transactionState;

		private static readonly int TRANSACTION_STATE_ENDED = 1;
		private static readonly int TRANSACTION_STATE_POPUP_HIDDEN = 2;
		private static readonly int TRANSACTION_COMPLETE = TRANSACTION_STATE_ENDED + TRANSACTION_STATE_POPUP_HIDDEN;

		private InventoryTransaction _msdkTransaction;

		/// <summary>
		/// Checked by both popup button handlers, and kept so the same interactable state can be
		/// reapplied when the loading popup hides.
		/// </summary>
		private bool _buttonEnable;

		/// <summary>
		/// Fixed thumbnails for the soft and hard currency slots, which have no item of their own
		/// to take a sprite from.
		/// </summary>
		private static readonly string EQUUS_THUMBNAIL_NAME = "Maps/Items/coins_bag_beta";
		private static readonly string GEMS_THUMBNAIL_NAME = "Maps/Items/gems_purse_beta";

		public override void CreationComplete()
		{
			_timedPackModel = GetModel<TimedPackModel>();
			_startingApplicationModel = GetModel<StartingApplicationModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_userModel = GetModel<UserModel>();
			_langModel = GetModel<LangModel>();
			_horsesModel = GetModel<HorsesModel>();

			_loadAssetService = GetService<LoadAssetService>();
			_msdkPrimaryStoreService = GetService<MSDKPrimaryStoreService>();
			_networkService = GetService<NetworkService>();

			_parameters[NetworkHttpService.VERB] = NetworkRestfulVerb.POST.ToString();

			// Validation calls HasReachMaximumHorseCount, so the buttons start disabled until
			// HorseModelStateChanged sees the horses model become READY.
			if (_horsesModel.state != ModelState.READY)
			{
				EnableTimedPackPopupButton(false);
				_horsesModel.stateChanged.Bind(HorseModelStateChanged);
			}
		}

		public override void Execute()
		{
			TimedPackEvent evt = GetEvent<TimedPackEvent>();
			_playerTimedPack = _timedPackModel.PeekPlayerTimedPack();
			_timedPackModel.currentTimedPackOrigin = GetEvent<TimedPackEvent>().origin;

			// No pending pack: during start-up the next queued start event is dispatched, so the
			// start sequence continues without this popup.
			if (_playerTimedPack == null)
			{
				if(_startingApplicationModel.state != ModelState.READY)
					Dispatcher.Dispatch(new MVCEvent(StartingApplicationEvent.DEQUEUE_START_EVENT));
			}
			else
			{
				// Stored as current so PurchaseTimedPackController can later resolve which pack
				// was bought.
				_timedPackModel.currentPlayerTimedPack = _playerTimedPack;
				_timedPack = _timedPackModel.GetTimedPackById(_playerTimedPack.timedPackId);
				OpenTimedPackPopup(_timedPack);
			}
		}

		private void OpenTimedPackPopup(TimedPack timedPack)
		{

			// Remaining time is end minus now; e.g. an end of 1000 and now of 940 leave 60, which
			// becomes the timer length.
			var endUnixTimeStamp = _playerTimedPack.serverEndDate;
			var diff = endUnixTimeStamp - Timestamp.now;

			// An expired pack (zero or less remaining) is removed from the model and no popup is
			// shown.
			if (diff <= 0)
			{
				_timedPackModel.RemovePlayerTimedPackByTimedPackId(timedPack.id);
				if (_startingApplicationModel.state != ModelState.READY)
				{
					Dispatcher.Dispatch(new MVCEvent(StartingApplicationEvent.DEQUEUE_START_EVENT));
				}
				return;
			}

			_popup = (TimedPackPopup)PopupManager.instance.PushView(PopupId.TIMED_PACK_POPUP);

			EnableTimedPackPopupButton(true);

			_itemPack = _inventoryModel.GetItemPack(timedPack.itemPackId);

			uint packatkP = 0;
			uint packspeedP = 0;

			int itemCount = Mathf.Min(_popup.packItemUIs.Count, _itemPack.itemIds.Count);

			// index is the next free slot in packItemUIs; currency and horse slots fill first.
			// E.g. soft currency and a horse but no gems put the horse in slot 1 and the first
			// item in slot 2.
			int index = 0;

			if (_itemPack.softCurrency > 0)
			{
				// Currency slots pass the pack's amount as the displayed quantity.
				_popup.packItemUIs[index].UpdateItem(_loadAssetService.LoadSpriteAsset(EQUUS_THUMBNAIL_NAME), _langModel.GetText(_langModel.LoadFileFromName(_popup.equusTranslatationTuple.file), _popup.equusTranslatationTuple.key), _itemPack.softCurrency);
				index++;
				itemCount--;
			}
			if (_itemPack.hardCurrency > 0)
			{
				_popup.packItemUIs[index].UpdateItem(_loadAssetService.LoadSpriteAsset(GEMS_THUMBNAIL_NAME), _langModel.GetText(_langModel.LoadFileFromName(_popup.gemsTranslationTuple.file), _popup.gemsTranslationTuple.key), _itemPack.hardCurrency);
				index++;
				itemCount--;
			}
			if (_itemPack.horseIdWrapper.isValid)
			{
				BuyableHorse horse = _inventoryModel.GetBuyableHorse(_itemPack.horseIdWrapper.id);
				// A horse slot always shows quantity 1, with its name taken from the buyable
				// horses translation file.
				_popup.packItemUIs[index].UpdateItem(_loadAssetService.LoadSpriteAsset(horse.thumbnailName), _langModel.GetText(_langModel.LoadFileFromName(BuyableHorse.BUYABLE_HORSES_TRANSLATION_FILE), horse.localizedNameKey), 1);
				index++;
				itemCount--;
			}
			// Stops at whichever runs out first, pack items or remaining UI slots, so surplus
			// items are not displayed.
			for (int i = 0; i < _itemPack.itemIds.Count && index < _popup.packItemUIs.Count; index++, i++)
			{
				Item item = _inventoryModel.GetItemById(_itemPack.itemIds[i].v0);

				TranslationTuple itemCategoryNameTuple = null;

				// Items without a subcategory are labelled by their main category; all others use
				// the subcategory label.
				if (item.subCategory == ItemSubCategoryType.NONE)
				{
					itemCategoryNameTuple = _popup.itemMainCategoryTranslations.translationKeysByItemCategory[item.mainCategory];
				}
				else
				{
					itemCategoryNameTuple = _popup.itemSubCategoryTranslations.translationKeysByItemCategory[item.subCategory];
				}

				var itemName = _langModel.GetText(_langModel.LoadFileFromName(item.translationFile), item.localizedNameId);
				var itemCategoryName = _langModel.GetText(_langModel.LoadFileFromName(itemCategoryNameTuple.file), itemCategoryNameTuple.key);
				
				// The thumbnail is picked by the user's gender id, and the label reads category
				// then name.
				_popup.packItemUIs[index].UpdateItem(_loadAssetService.LoadSpriteAsset(item.thumbnailNames[_userModel.genderId]), itemCategoryName + " " + itemName, 0);
			}

			// Power-up amounts are only scanned when the bonus panel is visible; otherwise both
			// stay 0 in UpdatePowerUp.
			_popup.SetBonusPanelVisibility(_timedPack.showBonusPanel);
			if (_timedPack.showBonusPanel)
			{
				for (int i = 0; i < _itemPack.itemIds.Count; i++)
				{
					var item = _inventoryModel.GetItemById(_itemPack.itemIds[i].v0);
					// The three named power-up ids all write packatkP, and SUPER_POWER_ID writes
					// packspeedP. Each match overwrites the value, so the last matching item's v1
					// count is what gets shown.
					if (item.uniqueId == PowerUpModel.BOOSTER_ID ||
						item.uniqueId == PowerUpModel.STAMINER_ID ||
						item.uniqueId == PowerUpModel.JUMPER_ID)
					{
						packatkP = _itemPack.itemIds[i].v1;
						continue;
					}
					else if (item.uniqueId == PowerUpModel.SUPER_POWER_ID)
					{
						packspeedP = _itemPack.itemIds[i].v1;
						continue;
					}
				}
			}

			// Lets hiding this popup clear the timer, and hiding the loading popup reapply the
			// button state.
			PopupManager.instance.popupHidden.Bind(PopupHiddenHandler);
			// The displayed price comes from the store listing for the pack identifier, replacing
			// the zero amounts the Price was built with.
			MSDKPrimaryStoreItem primaryStoreItem = MSDKPrimaryStoreService.GetPrimaryStoreItem(timedPack.identifier, false);
			Price price = new Price(0, 0);
			price.realCurrency = primaryStoreItem.item.storePack.m_price;
			price.formattedRealCurrency = primaryStoreItem.item.storePack.m_formattedPrice;
			_popup.UpdatePrice(price, timedPack.pourcent);

			_popup.UpdatePowerUp(packatkP, packspeedP);

			_packTimer = new Timer(diff, 1F, false);
			_packTimer.ticked.Bind(TimerPackTickedHandler);
			_packTimer.stopped.Bind(TimerPackStopedHandler);
			// A manual tick before Start shows the full remaining time right away, instead of
			// waiting for the first one-second tick.
			TimerPackTickedHandler(_packTimer);
			_packTimer.Start();

			_popup.SetTitle(_langModel.GetText(_langModel.LoadFileFromName(timedPack.longTitleLocalizedFileName), timedPack.longTitleLocalizedNameKey));
			_popup.SetImage(_loadAssetService.LoadSpriteAsset(timedPack.largePicture[0]));
			
			
			_popup.validateSignal.Bind(ValidateTimedPackPopupHandler);
			_popup.cancelSignal.Bind(CancelTimedPackPopupHandler);
		}

		/// <summary>
		/// Displays total minus ticks elapsed; e.g. a 60-second timer after 5 ticks shows 55.
		/// </summary>
		private void TimerPackTickedHandler(Timer timer)
		{
			_popup.UpdateTimer((int)timer.time - timer.numTick);
		}

		/// <summary>
		/// Countdown finished: the pack is dropped from the model, start-up continues if it is
		/// still running, and the popup is popped and cleared.
		/// </summary>
		private void TimerPackStopedHandler(Timer timer)
		{
			_timedPackModel.RemovePlayerTimedPackByTimedPackId(_timedPack.id);
			if (_startingApplicationModel.state != ModelState.READY)
			{
				Dispatcher.Dispatch(new MVCEvent(StartingApplicationEvent.DEQUEUE_START_EVENT));
			}
			PopupManager.instance.PopView();
			Clear();
		}

		/// <summary>
		/// Buttons are disabled first, so repeated presses are ignored until a store outcome or the
		/// informative popup re-enables them.
		/// </summary>
		private void ValidateTimedPackPopupHandler(int popupId)
		{
			if (!_buttonEnable)
				return;

			EnableTimedPackPopupButton(false);

			// A pack containing a horse is refused when the player already has the maximum horse
			// count; closing the informative popup re-enables the buttons.
			if (_itemPack.horseIdWrapper.isValid && _horsesModel.HasReachMaximumHorseCount())
			{
				InformativePopup informativePopupView = (InformativePopup)PopupManager.instance.PushView(PopupId.INFORMATIVE_POPUP);
				informativePopupView.UpdateText(InformativePopupTranslations.TITLE, 
					_langModel.GetText(_langModel.LoadFileFromName(informativePopupView.informativePopupTranslation.REACH_HORSES_COUNT_LIMIT_TITLE_TUPLE.file), informativePopupView.informativePopupTranslation.REACH_HORSES_COUNT_LIMIT_TITLE_TUPLE.key).ToUpper());
				informativePopupView.UpdateText(InformativePopupTranslations.CONTENT, 
					_langModel.GetText(_langModel.LoadFileFromName(informativePopupView.informativePopupTranslation.REACH_HORSES_COUNT_LIMIT_CONTENT_TUPLE.file), informativePopupView.informativePopupTranslation.REACH_HORSES_COUNT_LIMIT_CONTENT_TUPLE.key));
				informativePopupView.validateSignal.Bind(OnCloseInformativePopup);
				return;
			}

			// All three outcome handlers are bound before BuyItem so any outcome is caught; each
			// handler unbinds all three, so only one outcome is handled per attempt.
			_transactionSucceed = false;
			_msdkPrimaryStoreService.canceled.Bind(CancelTransactionHandler);
			_msdkPrimaryStoreService.released.Bind(ReleasedTransaction);
			_msdkPrimaryStoreService.consumed.Bind(ConsumedTransactionHandler);

			_msdkPrimaryStoreService.BuyItem(_timedPack.identifier);
		}

		private void OnCloseInformativePopup(int popupId)
		{
			PopupManager.instance.PopView();
			EnableTimedPackPopupButton(true);
		}

		/// <summary>
		/// Only this popup and the loading popup matter. Once the loading popup hides, this popup
		/// may be on top again, so the stored flag is reapplied.
		/// </summary>
		private void PopupHiddenHandler(int popupId)
		{
			if (popupId == PopupId.TIMED_PACK_POPUP)
			{
				Clear();
				PopupManager.instance.popupHidden.Unbind(PopupHiddenHandler);
			}
			else if (popupId == PopupId.LOADING_POPUP)
			{
				EnableTimedPackPopupButton(_buttonEnable);
			}			
		}

		/// <summary>
		/// Release ends the attempt like a cancel: the buttons become usable again and the store
		/// handlers are unbound.
		/// </summary>
		private void ReleasedTransaction(bool released)
		{
			EnableTimedPackPopupButton(true);
			_msdkPrimaryStoreService.consumed.Unbind(ConsumedTransactionHandler);
			_msdkPrimaryStoreService.canceled.Unbind(CancelTransactionHandler);
			_msdkPrimaryStoreService.released.Unbind(ReleasedTransaction);
		}
		
		private void CancelTransactionHandler(bool canceled)
		{
			EnableTimedPackPopupButton(true);
			_msdkPrimaryStoreService.consumed.Unbind(ConsumedTransactionHandler);
			_msdkPrimaryStoreService.canceled.Unbind(CancelTransactionHandler);
			_msdkPrimaryStoreService.released.Unbind(ReleasedTransaction);
		}

		/// <summary>
		/// A consumed purchase only unbinds the handlers; the buttons stay disabled.
		/// </summary>
		private void ConsumedTransactionHandler(InventoryTransaction transaction)
		{
			_msdkPrimaryStoreService.consumed.Unbind(ConsumedTransactionHandler);
			_msdkPrimaryStoreService.canceled.Unbind(CancelTransactionHandler);
			_msdkPrimaryStoreService.released.Unbind(ReleasedTransaction);
		}

		/// <summary>
		/// Ignored while buttons are disabled, e.g. during a purchase; otherwise it clears, closes
		/// the popup and resumes start-up if needed.
		/// </summary>
		private void CancelTimedPackPopupHandler(int popupId)
		{
			if (!_buttonEnable)
				return;

			EnableTimedPackPopupButton(false);
			Clear();
			PopupManager.instance.PopView();
			if (_startingApplicationModel.state != ModelState.READY)
			{
				Dispatcher.Dispatch(new MVCEvent(StartingApplicationEvent.DEQUEUE_START_EVENT));
			}
		}

		/// <summary>
		/// The flag is always stored, but the popup is only updated when it is the current top
		/// view, since a loading or informative popup may cover it.
		/// </summary>
		private void EnableTimedPackPopupButton(bool enable)
		{
			_buttonEnable = enable;
			if (_popup != null)
			{
				AbstractPopupView view = PopupManager.instance.GetCurrentView();
				if (view != null && view.GetId() == _popup.GetId())
					_popup.SetInteractable(enable);
			}
		}

		private void HorseModelStateChanged(ModelState state) 
		{
			if(state == ModelState.READY)
			{
				_horsesModel.stateChanged.Unbind(HorseModelStateChanged);

				EnableTimedPackPopupButton(true);
			}			
		}

		/// <summary>
		/// Drops the timer's signals, stops it and forgets the popup; with _popup null, later
		/// EnableTimedPackPopupButton calls skip the UI.
		/// </summary>
		private void Clear()
		{
			_packTimer.ticked.Dispose();
			_packTimer.stopped.Dispose();
			_packTimer.Stop();
			_transactionSucceed = false;
			_popup = null;
			_transactionState = 0;
		}

		public override void Reset()
		{
		}
	}
}
