/*
 * Runs the flow for sending a gift to another player. When the gift box model signals a start, it
 * opens one of three popups: a full popup when an item is preselected, a confirmation popup for a
 * preselected item in the duplicated-item flow, or a cut popup when no item is set. Each popup's
 * localized text has the receiver, item and category names substituted in. From these popups the
 * player moves to store or inventory screens through application state changes, then to a
 * confirmation popup; for store items, validating it first checks currency, and the send is then
 * dispatched as an event. The model's request-ended signal closes the flow on success or shows an
 * error popup. Shared fields hold the application state captured when the popup opened, plus flags
 * that steer store price refreshes and reopening after a cancel.
 */
using Prisaro.Asset;
using Prisaro.Event;
using Prisaro.Interface;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.View;
using Ownion.Event;
using Ownion.Mediator;
using OwnionLang.Model;
using OwnionLang.Type;
using UIManager;
using UnityEngine;

namespace Prisaro.Mediator
{
    public class SendGiftMediator : AbstractMediator
    {
        private ApplicationModel _applicationModel;

        private CurrencyModel _currencyModel;

        private GiftBoxModel _giftBoxModel;

        private InventoryModel _inventoryModel;

        private LangModel _langModel;

        private UserModel _userModel;

        private GiftNavigationService _giftNavigationService;

        private StoreModel _storeModel;

        private MapModel _mapModel;

        private LoadAssetService _loadAssetService;

        /// <summary>
        /// Set true when ShowStore or ShowInventory leaves the popup for another screen, and reset
        /// to false each time OpenSendGiftPopup runs. OnCancelConfirmation reopens the send popup
        /// only while it is false.
        /// </summary>
        private bool _openExternalApplicationState;

        /// <summary>
        /// Application state captured each time the send popup opens. GiftFromItemsClosedHandler
        /// and a successful send restore it. ShowStore and ShowInventory replace it by PADDOCK when
        /// ForcePaddockState accepts it.
        /// </summary>
        private ApplicationState _applicationStateWhenOpenPopup;

        [SerializeField]
        [Space]
        private ItemSubCategoryTranslations _itemSubCategoryTranslations;

        [SerializeField]
        private ItemMainCategoryTranslations _itemMainCategoryTranslations;

        /// <summary>
        /// Set only when confirming a non-cyclic store item (slotToOffer below zero). While it is
        /// set, a store refresh reprices the confirmation popup instead of the full popup.
        /// CancelSendGift and OnCancelConfirmation clear it.
        /// </summary>
        private bool _waitForConfirmationFromStore;

        /// <summary>
        /// Set when the full popup is filled and cleared in CancelSendGift. A store refresh uses it
        /// only when _waitForConfirmationFromStore is false.
        /// </summary>
        private bool _fullPopupVisible;

        /// <summary>
        /// Turned into a rich text tag through ColorUtility.ToHtmlStringRGB, so pure red wraps a
        /// name as "&lt;color=#FF0000&gt;&lt;b&gt;name&lt;/b&gt;&lt;/color&gt;".
        /// </summary>
        [SerializeField]
        private Color _highLightColor;

        [Header("Send Wished Item To Other Player")]
        [SerializeField]
        private TranslationTuple _sendWishedItemToOtherPlayer = new TranslationTuple();

        [SerializeField]
        [Header("Send Other Item To Other Player")]
        private TranslationTuple _sendOtherItemToOtherPlayer = new TranslationTuple();

        [Header("Confirmation Popup Title From Store")]
        [SerializeField]
        private TranslationTuple _confirmationFromStoreTitle = new TranslationTuple();

        [SerializeField]
        [Header("Confirmation Popup Title From Inventory")]
        private TranslationTuple _confirmationFromInventoryTitle = new TranslationTuple();

        [SerializeField]
        [Header("Confirmation Send Gift")]
        private TranslationTuple _confirmationSendGift = new TranslationTuple();

        [SerializeField]
        [Header("Confirmation Send Gift From Inventory")]
        private TranslationTuple _confirmationSendGiftFromInventory = new TranslationTuple();

        [Header("Box Full Title")]
        [SerializeField]
        private TranslationTuple _boxFullTitle = new TranslationTuple();

        [Header("Box Full Content")]
        [SerializeField]
        private TranslationTuple _boxFullContent = new TranslationTuple();

        [Header("Box Filtred Content")]
        [SerializeField]
        private TranslationTuple _boxFiltredContent = new TranslationTuple();

        [SerializeField]
        [Header("Confirmation Preselected Item")]
        private TranslationTuple _confirmationSendPreselectedITem = new TranslationTuple();

        /// <summary>
        /// Tokens are swapped into loaded translation texts with string.Replace, which matches
        /// every occurrence literally. A text without the token stays unchanged.
        /// </summary>
        private static readonly string OTHER_PLAYER_NAME = "{:otherPlayerName}";

        private static readonly string WISHED_ITEM_NAME = "{:itemName}";

        private static readonly string ITEM_CATEGORY = "{:itemCategory}";

        /// <summary>
        /// Fills the model and service fields, three models through GetModel and the rest through
        /// WaitModel. ModelsReady later binds on _giftBoxModel and _storeModel, so both must be
        /// assigned here first.
        /// </summary>
        public override void Initialize()
        {
            _applicationModel = GetModel<ApplicationModel>();
            _currencyModel = GetModel<CurrencyModel>();
            _giftBoxModel = GetModel<GiftBoxModel>();
            _inventoryModel = WaitModel<InventoryModel>();
            _langModel = WaitModel<LangModel>();
            _userModel = WaitModel<UserModel>();
            _storeModel = WaitModel<StoreModel>();
            _mapModel = WaitModel<MapModel>();
            _giftNavigationService = GetService<GiftNavigationService>();
            _loadAssetService = GetService<LoadAssetService>();
        }

        /// <summary>
        /// Subscribes the flow handlers. Every binding here has a matching HasCallback/Unbind pair
        /// in OnDestroy, so a new binding needs a new unbind there.
        /// </summary>
        public override void ModelsReady()
        {
            _giftBoxModel.sendGiftStarted.Bind(SendGiftStartedHandler);
            _giftBoxModel.confirmSendGiftWanted.Bind(OnPlayerChooseGiftToOffer);
            _giftBoxModel.sendGiftStopped.Bind(SendGiftStoppedHandler);
            _giftBoxModel.sendGiftRequestEnded.Bind(SendGiftFinished);
            _giftBoxModel.giftFromItemsClosed.Bind(GiftFromItemsClosedHandler);
            _storeModel.initialized.Bind(StoreModelChangedHandler);
            PopupManager.instance.popupHidden.Bind(PopupHiddenHandler);
        }

        /// <summary>
        /// The bool argument is ignored; any start signal opens the popup.
        /// </summary>
        private void SendGiftStartedHandler(bool a)
        {
            OpenSendGiftPopup();
        }

        /// <summary>
        /// Outside the duplicated-item flow, the current view is popped first so the send popup
        /// takes its place. Inside that flow the stack is left as it is. The popup is then chosen:
        /// an item set outside the flow gives the full popup, an item set inside the flow gives the
        /// preselected confirmation, and no item gives the cut popup whatever the flow.
        /// </summary>
        private void OpenSendGiftPopup()
        {
            if (!_giftBoxModel.isInDuplicatedItemFlow)
            {
                PopupManager.instance.PopView();
            }
            // Recaptured on every opening, including reopenings after a cancel or a return from
            // the store or inventory screens.
            _applicationStateWhenOpenPopup = _applicationModel.applicationState;
            if (_giftBoxModel.itemToOffer != null && !_giftBoxModel.isInDuplicatedItemFlow)
            {
                FillFullPopup();
            }
            else if (_giftBoxModel.itemToOffer != null)
            {
                FillPreselectedGiftPopup();
            }
            else
            {
                FillCutPopup();
            }
            // Cleared here so that cancelling a later confirmation returns to this popup.
            _openExternalApplicationState = false;
        }

        /// <summary>
        /// Pushes the SEND_GIFT view and fills it with two texts: the wished-item text, with the
        /// player, category and item name each highlighted, and the other-item text, with only the
        /// player highlighted. The view's five signals are bound on every fill.
        /// </summary>
        private void FillFullPopup()
        {
            GiftBoxSendGiftFullView giftBoxSendGiftFullView = (GiftBoxSendGiftFullView)PopupManager.instance.PushView((int)PopUpNames.SEND_GIFT);
            // Items whose subcategory is NONE fall back to the main category's translation;
            // otherwise the subcategory wins.
            TranslationTuple itemTranslationTuple = (_giftBoxModel.itemToOffer.subCategory == ItemSubCategoryType.NONE) ? GetTranslationTuppleFromMainCategory(_giftBoxModel.itemToOffer.mainCategory) : GetTranslationTuppleFromSubCategory(_giftBoxModel.itemToOffer.subCategory);
            string text = _langModel.GetText(_langModel.LoadFileFromName(_giftBoxModel.itemToOffer.translationFile), _giftBoxModel.itemToOffer.localizedNameId);
            string text2 = _langModel.GetText(_langModel.LoadFileFromName(itemTranslationTuple.file), itemTranslationTuple.key);
            string text3 = "<color=#" + ColorUtility.ToHtmlStringRGB(_highLightColor) + "><b>" + _giftBoxModel.giftReceiver.name + "</b></color>";
            string text4 = _langModel.GetText(_langModel.LoadFileFromName(_sendWishedItemToOtherPlayer.file), _sendWishedItemToOtherPlayer.key);
            text4 = text4.Replace(OTHER_PLAYER_NAME, text3);
            text4 = text4.Replace(ITEM_CATEGORY, "<color=#" + ColorUtility.ToHtmlStringRGB(_highLightColor) + "><b>" + text2 + "</b></color>");
            text4 = text4.Replace(WISHED_ITEM_NAME, "<color=#" + ColorUtility.ToHtmlStringRGB(_highLightColor) + "><b>" + text + "</b></color>");
            string text5 = _langModel.GetText(_langModel.LoadFileFromName(_sendOtherItemToOtherPlayer.file), _sendOtherItemToOtherPlayer.key);
            text5 = text5.Replace(OTHER_PLAYER_NAME, text3);
            // Owned quantity, looked up by the item's unique id; it is passed to the view both as
            // an int and as its string form.
            int num = _inventoryModel.GetItemQuantity(_giftBoxModel.itemToOffer.uniqueId);
            string addedItemQuantity = num.ToString();
            // The discount comes from storeItems keyed by the item's unique id, so the item must
            // be present in that collection.
            StoreItem storeItem = _storeModel.storeItems[_giftBoxModel.itemToOffer.uniqueId];
            // The thumbnail is picked by the receiver's gender, used as an index into
            // thumbnailNames.
            giftBoxSendGiftFullView.FillPopup(text4, _giftBoxModel.itemToOffer.thumbnailNames[_giftBoxModel.giftReceiver.gender], _giftBoxModel.itemToOffer.price, storeItem.discount, text5, num, addedItemQuantity, _loadAssetService);
            _fullPopupVisible = true;
            giftBoxSendGiftFullView.cancelSignal.Bind(CancelSendGift);
            giftBoxSendGiftFullView.sendWishedItemFromInventory.Bind(SendWishItemFromInventory);
            giftBoxSendGiftFullView.sendWishedItemFromStore.Bind(SendWishItemFromStore);
            giftBoxSendGiftFullView.showStore.Bind(ShowStore);
            giftBoxSendGiftFullView.showInventory.Bind(ShowInventory);
        }

        /// <summary>
        /// Builds the popup used when no item is preselected. Only the receiver's name is
        /// substituted, and only the store and inventory buttons are bound, because there is no
        /// item to send directly.
        /// </summary>
        private void FillCutPopup()
        {
            GiftBoxSendGiftCutView giftBoxSendGiftCutView = (GiftBoxSendGiftCutView)PopupManager.instance.PushView((int)PopUpNames.SEND_GIFT_CUT);
            string text = "<color=#" + ColorUtility.ToHtmlStringRGB(_highLightColor) + "><b>" + _giftBoxModel.giftReceiver.name + "</b></color>";
            string text2 = _langModel.GetText(_langModel.LoadFileFromName(_sendOtherItemToOtherPlayer.file), _sendOtherItemToOtherPlayer.key);
            text2 = text2.Replace(OTHER_PLAYER_NAME, text);
            giftBoxSendGiftCutView.showStore.Bind(ShowStore);
            giftBoxSendGiftCutView.showInventory.Bind(ShowInventory);
            giftBoxSendGiftCutView.FillPopup(text2);
        }

        /// <summary>
        /// Builds the confirmation for an item preselected in the duplicated-item flow. It uses the
        /// same highlighted player, category and item substitutions as the full popup, but reads
        /// its text from _confirmationSendPreselectedITem.
        /// </summary>
        private void FillPreselectedGiftPopup()
        {
            ConfirmPreselectedGiftPopup confirmPreselectedGiftPopup = (ConfirmPreselectedGiftPopup)PopupManager.instance.PushView((int)PopUpNames.CONFIRM_GIFT_PRESELECTED_ITEM);
            TranslationTuple itemTranslationTuple = (_giftBoxModel.itemToOffer.subCategory == ItemSubCategoryType.NONE) ? GetTranslationTuppleFromMainCategory(_giftBoxModel.itemToOffer.mainCategory) : GetTranslationTuppleFromSubCategory(_giftBoxModel.itemToOffer.subCategory);
            string text = _langModel.GetText(_langModel.LoadFileFromName(_giftBoxModel.itemToOffer.translationFile), _giftBoxModel.itemToOffer.localizedNameId);
            string text2 = _langModel.GetText(_langModel.LoadFileFromName(itemTranslationTuple.file), itemTranslationTuple.key);
            string text3 = _langModel.GetText(_langModel.LoadFileFromName(_confirmationSendPreselectedITem.file), _confirmationSendPreselectedITem.key);
            string text4 = "<color=#" + ColorUtility.ToHtmlStringRGB(_highLightColor) + "><b>" + _giftBoxModel.giftReceiver.name + "</b></color>";
            text3 = text3.Replace(OTHER_PLAYER_NAME, text4);
            text3 = text3.Replace(ITEM_CATEGORY, "<color=#" + ColorUtility.ToHtmlStringRGB(_highLightColor) + "><b>" + text2 + "</b></color>");
            text3 = text3.Replace(WISHED_ITEM_NAME, "<color=#" + ColorUtility.ToHtmlStringRGB(_highLightColor) + "><b>" + text + "</b></color>");
            string text5 = _giftBoxModel.itemToOffer.thumbnailNames[_giftBoxModel.giftReceiver.gender];
            // A sprite is loaded only for a non-empty thumbnail name; otherwise the popup gets
            // null.
            confirmPreselectedGiftPopup.FillPopup(text3, (!string.IsNullOrEmpty(text5)) ? _loadAssetService.LoadSpriteAsset(text5) : null);
            // Validating goes down the inventory send path, not the store path.
            confirmPreselectedGiftPopup.validateSignal.Bind(OnPlayerConfirmSendingGiftFromInventory);
            confirmPreselectedGiftPopup.cancelSignal.Bind(OnCancelConfirmation);
        }

        /// <summary>
        /// Pops the top popup, dispatches a CANCEL SendGiftEvent and clears both price-refresh
        /// flags, so later store updates touch no popup. The int argument is ignored; internal
        /// callers pass 0.
        /// </summary>
        public void CancelSendGift(int a)
        {
            PopupManager.instance.PopView();
            base.Dispatcher.Dispatch(new SendGiftEvent(SendGiftEvent.CANCEL));
            _waitForConfirmationFromStore = false;
            _fullPopupVisible = false;
        }

        /// <summary>
        /// Pops and hides the send popup, marks that an external screen is open and switches to
        /// GIFT_FROM_STORE. If the popup was opened from a state accepted by ForcePaddockState, for
        /// example STABLE, the state restored later becomes PADDOCK instead.
        /// </summary>
        public void ShowStore(bool a)
        {
            AbstractPopupView abstractPopupView = PopupManager.instance.PopView();
            abstractPopupView.Hide();
            _openExternalApplicationState = true;
            if (ForcePaddockState(_applicationStateWhenOpenPopup))
            {
                _applicationStateWhenOpenPopup = ApplicationState.PADDOCK;
            }
            base.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.GIFT_FROM_STORE));
        }

        /// <summary>
        /// Same as ShowStore but switches to GIFT_FROM_INVENTORY.
        /// </summary>
        public void ShowInventory(bool a)
        {
            AbstractPopupView abstractPopupView = PopupManager.instance.PopView();
            abstractPopupView.Hide();
            _openExternalApplicationState = true;
            if (ForcePaddockState(_applicationStateWhenOpenPopup))
            {
                _applicationStateWhenOpenPopup = ApplicationState.PADDOCK;
            }
            base.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.GIFT_FROM_INVENTORY));
        }

        /// <summary>
        /// Runs when the store or inventory screen closes. It first restores the state captured at
        /// opening, then reopens the send popup when continueGifting is true, or cancels the whole
        /// flow otherwise.
        /// </summary>
        private void GiftFromItemsClosedHandler(bool continueGifting)
        {
            base.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, _applicationStateWhenOpenPopup));
            if (continueGifting)
            {
                OpenSendGiftPopup();
            }
            else
            {
                CancelSendGift(0);
            }
        }

        private void QuitFromOtherItemsHandler(bool a)
        {
            base.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, _applicationStateWhenOpenPopup));
        }

        /// <summary>
        /// Maps the full popup's inventory button to the confirmation path with isFromStore false.
        /// </summary>
        public void SendWishItemFromInventory(bool a)
        {
            OnPlayerChooseGiftToOffer(false);
        }

        /// <summary>
        /// Maps the full popup's store button to the confirmation path with isFromStore true.
        /// </summary>
        public void SendWishItemFromStore(bool a)
        {
            OnPlayerChooseGiftToOffer(true);
        }

        /// <summary>
        /// Also bound directly to the model's confirmSendGiftWanted signal. It replaces the top
        /// popup by the CONFIRM_SEND_GIFT popup, builds its title and body, and binds validation to
        /// the store or inventory confirm handler depending on isFromStore.
        /// </summary>
        public void OnPlayerChooseGiftToOffer(bool isFromStore)
        {
            PopupManager.instance.PopView();
            ConfirmSendGiftPopup confirmSendGiftPopup = (ConfirmSendGiftPopup)PopupManager.instance.PushView((int)PopUpNames.CONFIRM_SEND_GIFT);
            confirmSendGiftPopup.cancelSignal.Bind(OnCancelConfirmation);
            TranslationTuple itemTranslationTuple = (_giftBoxModel.itemToOffer.subCategory == ItemSubCategoryType.NONE) ? GetTranslationTuppleFromMainCategory(_giftBoxModel.itemToOffer.mainCategory) : GetTranslationTuppleFromSubCategory(_giftBoxModel.itemToOffer.subCategory);
            string text = _langModel.GetText(_langModel.LoadFileFromName(_giftBoxModel.itemToOffer.translationFile), _giftBoxModel.itemToOffer.localizedNameId);
            string text2 = _langModel.GetText(_langModel.LoadFileFromName(itemTranslationTuple.file), itemTranslationTuple.key);
            string text3 = string.Empty;
            if (isFromStore)
            {
                text3 = _langModel.GetText(_langModel.LoadFileFromName(_confirmationFromStoreTitle.file), _confirmationFromStoreTitle.key);
            }
            else
            {
                text3 = _langModel.GetText(_langModel.LoadFileFromName(_confirmationFromInventoryTitle.file), _confirmationFromInventoryTitle.key);
            }
            // The title gets the item and category names without highlight tags and is then
            // uppercased as a whole; a title of "send {:itemName}" with item "Saddle" becomes
            // "SEND SADDLE".
            text3 = text3.Replace(WISHED_ITEM_NAME, text);
            text3 = text3.Replace(ITEM_CATEGORY, text2);
            text3 = text3.ToUpper();
            string text4 = string.Empty;
            // Store items and consumables use the body with the highlighted receiver name and the
            // item substitutions. Other inventory items get a fixed body with no substitution.
            if (isFromStore || _giftBoxModel.itemToOffer.mainCategory == ItemMainCategoryType.CONSUMABLE)
            {
                text4 = _langModel.GetText(_langModel.LoadFileFromName(_confirmationSendGift.file), _confirmationSendGift.key);
                string text5 = "<color=#" + ColorUtility.ToHtmlStringRGB(_highLightColor) + "><b>" + _giftBoxModel.giftReceiver.name + "</b></color>";
                text4 = text4.Replace(OTHER_PLAYER_NAME, text5);
                text4 = text4.Replace(WISHED_ITEM_NAME, text);
                text4 = text4.Replace(ITEM_CATEGORY, text2);
            }
            else
            {
                text4 = _langModel.GetText(_langModel.LoadFileFromName(_confirmationSendGiftFromInventory.file), _confirmationSendGiftFromInventory.key);
            }
            // Here the thumbnail index is the local user's genderId, not the receiver's gender
            // used by the other popups.
            string text6 = _giftBoxModel.itemToOffer.thumbnailNames[_userModel.genderId];
            if (isFromStore)
            {
                int num = 0;
                // A slot of zero or above means a cyclic store offer, whose discount is read from
                // cyclicStoreItems by slot. Otherwise it is read from storeItems by unique id, and
                // only that case sets _waitForConfirmationFromStore, since the refresh handlers
                // read storeItems.
                if (_giftBoxModel.slotToOffer >= 0)
                {
                    num = (int)_storeModel.cyclicStoreItems[_giftBoxModel.slotToOffer].discount;
                }
                else
                {
                    num = (int)_storeModel.storeItems[_giftBoxModel.itemToOffer.uniqueId].discount;
                    _waitForConfirmationFromStore = true;
                }
                confirmSendGiftPopup.FillPopupFromStore(text3, text4, _giftBoxModel.itemToOffer.price, num, text6, _loadAssetService);
                confirmSendGiftPopup.validateSignal.Bind(OnPlayerConfirmSendingGiftFromStore);
            }
            else
            {
                confirmSendGiftPopup.FillPopupFromInventory(text3, text4, text6, _loadAssetService);
                confirmSendGiftPopup.validateSignal.Bind(OnPlayerConfirmSendingGiftFromInventory);
            }
        }

        /// <summary>
        /// Recomputes the discount the same way as the confirmation popup, derives the final price
        /// and checks it against the matching currency balance before sending.
        /// </summary>
        public void OnPlayerConfirmSendingGiftFromStore(int _)
        {
            int num = 0;
            if (_giftBoxModel.slotToOffer >= 0)
            {
                num = (int)_storeModel.cyclicStoreItems[_giftBoxModel.slotToOffer].discount;
            }
            else
            {
                num = (int)_storeModel.storeItems[_giftBoxModel.itemToOffer.uniqueId].discount;
            }
            // The price is floored after the percentage cut. An amount of 250 with a discount of
            // 30 gives 250*70/100 = 175, and 99 with 15 gives 84.15, floored to 84.
            int num2 = Mathf.FloorToInt((float)_giftBoxModel.itemToOffer.price.amount * (100f - (float)num) / 100f);
            // Only the currency the price is marked with is compared; a price marked neither hard
            // nor soft always counts as affordable.
            if ((_giftBoxModel.itemToOffer.price.isHardCurrency && _currencyModel.hardCurrency < num2) || (_giftBoxModel.itemToOffer.price.isSoftCurrency && _currencyModel.softCurrency < num2))
            {
                // Outside competition maps, and when no VisitingPaddockModel exists, the player is
                // offered a way to get currency. Otherwise only an informative popup is shown.
                if (!_mapModel.IsCurrentMapACompetition() && !ModelExists<VisitingPaddockModel>())
                {
                    ShowNotEnoughtCurrencyPopup();
                }
                else
                {
                    ShowNotEnoughtCurrencyInformativePopup();
                }
            }
            else
            {
                SendGiftFromStoreWithEnoughCurrency();
            }
        }

        /// <summary>
        /// Casts the top view to ConfirmSendGiftPopup, so the confirmation popup must still be on
        /// top. It shows loading and dispatches SEND_GIFT, or SEND_GIFT_CYCLIC with the slot when
        /// slotToOffer is zero or above. The result arrives later through SendGiftFinished.
        /// </summary>
        public void SendGiftFromStoreWithEnoughCurrency()
        {
            ConfirmSendGiftPopup confirmSendGiftPopup = (ConfirmSendGiftPopup)PopupManager.instance.GetCurrentView();
            confirmSendGiftPopup.ShowLoading();
            if (_giftBoxModel.slotToOffer < 0)
            {
                base.Dispatcher.Dispatch(new SendGiftFromStoreEvent(SendGiftFromStoreEvent.SEND_GIFT, _giftBoxModel.giftReceiver, _giftBoxModel.itemToOffer));
            }
            else
            {
                base.Dispatcher.Dispatch(new SendGiftFromStoreEvent(SendGiftFromStoreEvent.SEND_GIFT_CYCLIC, _giftBoxModel.giftReceiver, _giftBoxModel.itemToOffer, _giftBoxModel.slotToOffer));
            }
        }

        /// <summary>
        /// Pushes the get-currency popup. The hard or soft currency name, chosen by the price's
        /// isHardCurrency, replaces {:currencyName} in both the title and the content, and the
        /// title is uppercased. Validating asks to leave for currency; cancelling just pops this
        /// popup.
        /// </summary>
        private void ShowNotEnoughtCurrencyPopup()
        {
            GetCurrencyPopup getCurrencyPopup = (GetCurrencyPopup)PopupManager.instance.PushView((int)PopUpNames.GET_CURRENCY);
            string text = _langModel.GetText(_langModel.LoadFileFromName(getCurrencyPopup.currencyTranslations.GET_CURRENCY_TITLE_TUPLE.file), getCurrencyPopup.currencyTranslations.GET_CURRENCY_TITLE_TUPLE.key);
            string text2 = _langModel.GetText(_langModel.LoadFileFromName(getCurrencyPopup.currencyTranslations.GET_CURRENCY_CONTENT_TUPLE.file), getCurrencyPopup.currencyTranslations.GET_CURRENCY_CONTENT_TUPLE.key);
            string text3 = (!_giftBoxModel.itemToOffer.price.isHardCurrency) ? _langModel.GetText(_langModel.LoadFileFromName(getCurrencyPopup.currencyTranslations.SOFT_CURRENCY_TUPLE.file), getCurrencyPopup.currencyTranslations.SOFT_CURRENCY_TUPLE.key) : _langModel.GetText(_langModel.LoadFileFromName(getCurrencyPopup.currencyTranslations.HARD_CURRENCY_TUPLE.file), getCurrencyPopup.currencyTranslations.HARD_CURRENCY_TUPLE.key);
            getCurrencyPopup.UpdateText("Title", text.Replace("{:currencyName}", text3).ToUpper());
            getCurrencyPopup.UpdateText("ContentText", text2.Replace("{:currencyName}", text3));
            getCurrencyPopup.validateSignal.Bind(OnSelectGetCurrency);
            getCurrencyPopup.cancelSignal.Bind(OnCloseNotEnoughtCurrencyPopup);
        }

        /// <summary>
        /// Pushes only the informative popup, borrowing the content and currency tuples from the
        /// GetCurrencyPopup fetched with GetView without pushing it. Its single button pops it,
        /// which leaves the confirmation popup underneath.
        /// </summary>
        private void ShowNotEnoughtCurrencyInformativePopup()
        {
            InformativePopup informativePopup = (InformativePopup)PopupManager.instance.PushView((int)PopUpNames.INFORMATIVE);
            GetCurrencyPopup getCurrencyPopup = (GetCurrencyPopup)PopupManager.instance.GetView((int)PopUpNames.GET_CURRENCY);
            string text = _langModel.GetText(_langModel.LoadFileFromName(informativePopup.informativePopupTranslation.INFORMATIVE_DEFAULT_TITLE.file), informativePopup.informativePopupTranslation.INFORMATIVE_DEFAULT_TITLE.key);
            string text2 = _langModel.GetText(_langModel.LoadFileFromName(getCurrencyPopup.currencyTranslations.GET_CURRENCY_CONTENT_TUPLE.file), getCurrencyPopup.currencyTranslations.GET_CURRENCY_CONTENT_TUPLE.key);
            string text3 = (!_giftBoxModel.itemToOffer.price.isHardCurrency) ? _langModel.GetText(_langModel.LoadFileFromName(getCurrencyPopup.currencyTranslations.SOFT_CURRENCY_TUPLE.file), getCurrencyPopup.currencyTranslations.SOFT_CURRENCY_TUPLE.key) : _langModel.GetText(_langModel.LoadFileFromName(getCurrencyPopup.currencyTranslations.HARD_CURRENCY_TUPLE.file), getCurrencyPopup.currencyTranslations.HARD_CURRENCY_TUPLE.key);
            informativePopup.UpdateText("Title", text.Replace("{:currencyName}", text3).ToUpper());
            informativePopup.UpdateText("ContentText", text2.Replace("{:currencyName}", text3));
            informativePopup.validateSignal.Bind(OnCloseNotEnoughtCurrencyPopup);
        }

        /// <summary>
        /// Dispatches QUIT_TO_GET_CURRENCY and leaves the popup stack unchanged.
        /// </summary>
        private void OnSelectGetCurrency(int _)
        {
            base.Dispatcher.Dispatch(new GiftBoxEvent(GiftBoxEvent.QUIT_TO_GET_CURRENCY));
        }

        /// <summary>
        /// Pops only the topmost popup, which is the currency notice.
        /// </summary>
        private void OnCloseNotEnoughtCurrencyPopup(int _)
        {
            PopupManager.instance.PopView();
        }

        /// <summary>
        /// Shows loading on the top popup and dispatches the inventory send event; the result comes
        /// back through SendGiftFinished. The cast throws InvalidCastException if the top view does
        /// not implement IShowLoadingPopup.
        /// </summary>
        public void OnPlayerConfirmSendingGiftFromInventory(int a)
        {
            AbstractPopupView currentView = PopupManager.instance.GetCurrentView();
            IShowLoadingPopup showLoadingPopup = (IShowLoadingPopup)currentView;
            showLoadingPopup.ShowLoading();
            base.Dispatcher.Dispatch(new SendGiftFromInventoryEvent(SendGiftFromInventoryEvent.SEND_GIFT, _giftBoxModel.giftReceiver, _giftBoxModel.itemToOffer));
        }

        /// <summary>
        /// Pops the confirmation. It reopens the send popup only when the confirmation was reached
        /// from that popup, not through the store or inventory screens, and outside the
        /// duplicated-item flow.
        /// </summary>
        public void OnCancelConfirmation(int a)
        {
            PopupManager.instance.PopView();
            if (!_openExternalApplicationState && !_giftBoxModel.isInDuplicatedItemFlow)
            {
                OpenSendGiftPopup();
            }
            _waitForConfirmationFromStore = false;
        }

        /// <summary>
        /// Handles the send result from the model. On success outside the duplicated-item flow, it
        /// clears the popup stack, restores the state captured at opening and cancels the flow. On
        /// success in the flow, it only cancels. On error, it shows the informative popup.
        /// </summary>
        public void SendGiftFinished(SendGiftErrorEnum sendGiftError)
        {
            if (sendGiftError == SendGiftErrorEnum.NONE)
            {
                if (!_giftBoxModel.isInDuplicatedItemFlow)
                {
                    PopupManager.instance.ClearStack();
                    base.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, _applicationStateWhenOpenPopup));
                    CancelSendGift(0);
                }
                else
                {
                    CancelSendGift(0);
                }
            }
            else
            {
                // In the duplicated-item flow, the preselected confirmation is popped before the
                // error popup is pushed; CloseBoxFullPopup then opens it again.
                if (_giftBoxModel.isInDuplicatedItemFlow)
                {
                    PopupManager.instance.PopView();
                }
                // The INFORMATIVE popup is cast to StandardPopup here, unlike in
                // ShowNotEnoughtCurrencyInformativePopup.
                StandardPopup standardPopup = (StandardPopup)PopupManager.instance.PushView((int)PopUpNames.INFORMATIVE);
                standardPopup.validateSignal.Bind(CloseBoxFullPopup);
                standardPopup.UpdateText("Title", _langModel.GetText(_langModel.LoadFileFromName(_boxFullTitle.file), _boxFullTitle.key).ToUpper());
                // The title is always the box-full title. BOX_FULL and STABLE_FULL share the
                // box-full content, UNALLOWED_CATEGORY uses the filtered content, and any other
                // error leaves the content text unchanged.
                switch (sendGiftError)
                {
                    case SendGiftErrorEnum.BOX_FULL:
                    case SendGiftErrorEnum.STABLE_FULL:
                        standardPopup.UpdateText("ContentText", _langModel.GetText(_langModel.LoadFileFromName(_boxFullContent.file), _boxFullContent.key));
                        break;
                    case SendGiftErrorEnum.UNALLOWED_CATEGORY:
                        standardPopup.UpdateText("ContentText", _langModel.GetText(_langModel.LoadFileFromName(_boxFiltredContent.file), _boxFiltredContent.key));
                        break;
                }
            }
        }

        public void SendGiftReleasedHandler(bool a)
        {
            if (_openExternalApplicationState)
            {
                base.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, _applicationStateWhenOpenPopup));
            }
        }

        /// <summary>
        /// The current state is read before popping the error popup. In the duplicated-item flow
        /// the send popup is rebuilt. Otherwise the confirmation underneath, which must implement
        /// IShowLoadingPopup, hides its loading and the same state is dispatched again.
        /// </summary>
        public void CloseBoxFullPopup(int a)
        {
            ApplicationState applicationState = _applicationModel.applicationState;
            PopupManager.instance.PopView();
            if (_giftBoxModel.isInDuplicatedItemFlow)
            {
                OpenSendGiftPopup();
            }
            else
            {
                AbstractPopupView currentView = PopupManager.instance.GetCurrentView();
                IShowLoadingPopup showLoadingPopup = (IShowLoadingPopup)currentView;
                showLoadingPopup.HideLoading();
                base.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, applicationState));
            }
        }

        /// <summary>
        /// Empties the whole popup stack and dispatches PlayerEvent.FREEZE with false.
        /// </summary>
        public void SendGiftStoppedHandler(bool a)
        {
            PopupManager.instance.ClearStack();
            base.Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));
        }

        /// <summary>
        /// Bound to the store model's initialized signal. A pending store confirmation takes
        /// priority; the full popup is repriced only when none is pending.
        /// </summary>
        private void StoreModelChangedHandler(bool _)
        {
            if (_waitForConfirmationFromStore)
            {
                UpdateConfirmationPopup();
            }
            else if (_fullPopupVisible)
            {
                UpdateFullPopupPrice();
            }
        }

        /// <summary>
        /// Reprices only when the top view is still SEND_GIFT. The Unity null comparison also
        /// catches a destroyed view.
        /// </summary>
        private void UpdateFullPopupPrice()
        {
            AbstractPopupView currentView = PopupManager.instance.GetCurrentView();
            if (!(currentView == null) && currentView.GetId() == (int)PopUpNames.SEND_GIFT)
            {
                GiftBoxSendGiftFullView giftBoxSendGiftFullView = (GiftBoxSendGiftFullView)currentView;
                giftBoxSendGiftFullView.FillPopupPrice(_giftBoxModel.itemToOffer.price, _storeModel.storeItems[_giftBoxModel.itemToOffer.uniqueId].discount);
            }
        }

        /// <summary>
        /// Reprices only when the top view is CONFIRM_SEND_GIFT, reading the discount from
        /// storeItems by unique id.
        /// </summary>
        private void UpdateConfirmationPopup()
        {
            AbstractPopupView currentView = PopupManager.instance.GetCurrentView();
            if (!(currentView == null) && currentView.GetId() == (int)PopUpNames.CONFIRM_SEND_GIFT)
            {
                ConfirmSendGiftPopup confirmSendGiftPopup = (ConfirmSendGiftPopup)currentView;
                confirmSendGiftPopup.FillPopupPrice(_giftBoxModel.itemToOffer.price, _storeModel.storeItems[_giftBoxModel.itemToOffer.uniqueId].discount);
            }
        }

        /// <summary>
        /// Each unbind is guarded by a null check and HasCallback, so teardown works even when the
        /// models were never assigned or a handler was never bound. base.OnDestroy runs last.
        /// </summary>
        protected override void OnDestroy()
        {
            if (_giftBoxModel != null)
            {
                if (_giftBoxModel.sendGiftStarted.HasCallback(SendGiftStartedHandler))
                {
                    _giftBoxModel.sendGiftStarted.Unbind(SendGiftStartedHandler);
                }
                if (_giftBoxModel.confirmSendGiftWanted.HasCallback(OnPlayerChooseGiftToOffer))
                {
                    _giftBoxModel.confirmSendGiftWanted.Unbind(OnPlayerChooseGiftToOffer);
                }
                if (_giftBoxModel.sendGiftStopped.HasCallback(SendGiftStoppedHandler))
                {
                    _giftBoxModel.sendGiftStopped.Unbind(SendGiftStoppedHandler);
                }
                if (_giftBoxModel.sendGiftRequestEnded.HasCallback(SendGiftFinished))
                {
                    _giftBoxModel.sendGiftRequestEnded.Unbind(SendGiftFinished);
                }
                if (_giftBoxModel.giftFromItemsClosed.HasCallback(GiftFromItemsClosedHandler))
                {
                    _giftBoxModel.giftFromItemsClosed.Unbind(GiftFromItemsClosedHandler);
                }
                if (_giftBoxModel.sendGiftReleased.HasCallback(SendGiftReleasedHandler))
                {
                    _giftBoxModel.sendGiftReleased.Unbind(SendGiftReleasedHandler);
                }
            }
            if (_storeModel != null && _storeModel.initialized.HasCallback(StoreModelChangedHandler))
            {
                _storeModel.initialized.Unbind(StoreModelChangedHandler);
            }
            if (PopupManager.instance != null && PopupManager.instance.popupHidden.HasCallback(PopupHiddenHandler))
            {
                PopupManager.instance.popupHidden.Unbind(PopupHiddenHandler);
            }
            base.OnDestroy();
        }

        /// <summary>
        /// Looks up the category translation by subcategory; callers use it only when the
        /// subcategory is not NONE.
        /// </summary>
        private TranslationTuple GetTranslationTuppleFromSubCategory(ItemSubCategoryType subCategoryType)
        {
            return _itemSubCategoryTranslations.translationKeysByItemCategory[subCategoryType];
        }

        private TranslationTuple GetTranslationTuppleFromMainCategory(ItemMainCategoryType mainCategoryType)
        {
            return _itemMainCategoryTranslations.translationKeysByItemCategory[mainCategoryType];
        }

        /// <summary>
        /// Returns true for exactly ten states, from ACHIEVEMENT through TRAINING_LEVEL_CHOICE. For
        /// these, ShowStore and ShowInventory set PADDOCK as the state to return to.
        /// </summary>
        public bool ForcePaddockState(ApplicationState applicationState)
        {
            return applicationState == ApplicationState.ACHIEVEMENT || applicationState == ApplicationState.CUSTOMIZATION || applicationState == ApplicationState.GROOMING || applicationState == ApplicationState.STABLE || applicationState == ApplicationState.LOOK_PHOTO || applicationState == ApplicationState.VISIT_MAP || applicationState == ApplicationState.WORLD_MAP || applicationState == ApplicationState.TRAINER_CHOICE || applicationState == ApplicationState.TRAINING_CHOICE || applicationState == ApplicationState.TRAINING_LEVEL_CHOICE;
        }

        /// <summary>
        /// When the full send view or the store confirmation popup is hidden, its CleanResources is
        /// called. Every other popup id is ignored.
        /// </summary>
        private void PopupHiddenHandler(int popupId)
        {
            if (popupId == (int)PopUpNames.SEND_GIFT)
            {
                GiftBoxSendGiftFullView giftBoxSendGiftFullView = (GiftBoxSendGiftFullView)PopupManager.instance.GetView(popupId);
                giftBoxSendGiftFullView.CleanResources();
            }
            else if (popupId == (int)PopUpNames.CONFIRM_SEND_GIFT)
            {
                ConfirmSendGiftPopup confirmSendGiftPopup = (ConfirmSendGiftPopup)PopupManager.instance.GetView(popupId);
                confirmSendGiftPopup.CleanResources();
            }
        }
    }
}
