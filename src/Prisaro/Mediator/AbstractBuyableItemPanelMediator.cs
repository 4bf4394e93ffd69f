/*
 * Base mediator for item panels that sell items. It resolves its models in Initialize, binds to
 * the trading-lock, preview-cleared and store-initialized signals in ModelsReady, and unbinds them
 * in Destroy. A purchase starts in OnBuyItem, which disables item trading. It then either hands
 * the item identifier to the primary store service or dispatches a localized buying-confirmation
 * event. The accept callbacks dispatch a plain buy or a cyclic-slot buy, depending on whether a
 * slot id was given. While a confirmation is pending, a store re-initialization re-reads the store
 * item and asks again.
 */
using UnityEngine;
using System.Collections.Generic;
using Prisaro.Service;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Event;
using Ownion.EventDispatcher;
using OwnionLang.Type;
using Prisaro.Asset;
using UIManager;
using Prisaro.Type.Enum;

namespace Prisaro.Mediator
{
    public abstract class AbstractBuyableItemPanelMediator : AbstractItemPanelMediator
    {
        /// <summary>
        /// Placeholder tokens that ConcatItemSubCategoryAndItemName replaces in the confirmation
        /// content text. They must match the tokens in the translated template exactly, because
        /// string.Replace matches ordinally.
        /// </summary>
        protected static readonly string ITEM_NAME_VAR = "{:itemName}";
        protected static readonly string ITEM_CATEGORY_VAR = "{:itemCategory}";

        /// <summary>
        /// Category labels for consumable, horse and treasure items. Every other main category
        /// falls back to _itemTranslations, keyed by sub-category.
        /// </summary>
        [Header("Bonus Main Category Translation Tuple")]
        [SerializeField]
        [Space]
        protected TranslationTuple _bonusMainCategoryTranslation;
        [Header("Buyable Horse Main Category Translation Tuple")]
        [SerializeField]
        protected TranslationTuple _buyableHorseMainCategoryTranslation;
        [Header("Treasure Main Category Translation Tuple")]
        [SerializeField]
        protected TranslationTuple _treasureMainCategoryTranslation;
        [Space]
        [SerializeField]
        protected BuyingConfirmationTranslations _buyingConfirmationTranslations;
        [SerializeField]
        protected ItemSubCategoryTranslations _itemTranslations;
        [SerializeField]
        protected InformativePopupTranslations _informativePopupTranslation;

        protected InventoryTransactionService _inventoryTransactionService;
        /// <summary>
        /// When this is null, every purchase in OnBuyItem goes through the in-game confirmation
        /// flow.
        /// </summary>
        protected MSDKPrimaryStoreService _MSDKPrimaryStoreService;

        protected CurrencyModel _currencyModel;
        protected PreviewModel _previewModel;
        protected StoreModel _storeModel;
        protected Dictionary<Item, StoreItem> _itemToStoreItem = new Dictionary<Item, StoreItem>();
        /// <summary>
        /// The store item being bought. OnBuyItem and StoreModelChangedHandler re-read it from the
        /// store model, so the confirmation and the dispatched buy events use current data.
        /// </summary>
        protected StoreItem _storeItem;

        /// <summary>
        /// Set when a confirmation or horse-limit popup is shown, and cleared when that popup is
        /// accepted, cancelled or closed. StoreModelChangedHandler checks it to decide whether to
        /// re-issue the confirmation.
        /// </summary>
        private bool _waitForConfirmation;
        /// <summary>
        /// Slot of a cyclic offer, where -1 means an ordinary purchase. It selects which accept
        /// callback the confirmation receives.
        /// </summary>
        protected int _slotId = -1;

        public override void Initialize()
        {
            base.Initialize();
            _currencyModel = GetModel<CurrencyModel>();
            _storeModel = WaitModel<StoreModel>();

            // The preview model is optional, so it is fetched only when registered, and later code
            // null-checks it.
            if (ModelExists<PreviewModel>())
            {
                _previewModel = GetModel<PreviewModel>();
            }

        }

        public override void Destroy()
        {
            base.Destroy();
            // Each unbind is guarded by a null check and HasCallback, so Destroy works whether or
            // not ModelsReady has bound anything.
            if (_inventoryModel != null)
            {
                if (_inventoryModel.itemTradingLocked.HasCallback(OnItemTradingLocked))
                {
                    _inventoryModel.itemTradingLocked.Unbind(OnItemTradingLocked);
                }
            }
            if (_previewModel != null)
            {
                if (_previewModel.itemPreviewedCleared.HasCallback(OnItemPreviewedCleared))
                {
                    _previewModel.itemPreviewedCleared.Unbind(OnItemPreviewedCleared);
                }
            }
            if (_storeModel != null)
            {
                if (_storeModel.initialized.HasCallback(StoreModelChangedHandler))
                {
                    _storeModel.initialized.Unbind(StoreModelChangedHandler);
                }
            }
        }

        public override void ModelsReady()
        {
            base.ModelsReady();
            // _inventoryModel is used here without a null check, so the base class must have set
            // it by this point.
            _inventoryModel.itemTradingLocked.Bind(OnItemTradingLocked);
            if(_previewModel != null)
            {
                _previewModel.itemPreviewedCleared.Bind(OnItemPreviewedCleared);
            }
            _storeModel.initialized.Bind(StoreModelChangedHandler);
        }

        /// <summary>
        /// A locked trading state disables the buy buttons, and an unlocked one enables them.
        /// </summary>
        protected void OnItemTradingLocked(bool enabled)
        {
            EnableBuyButtons(!enabled);
        }

        /// <summary>
        /// Empty hook for subclasses that own buy buttons.
        /// </summary>
        protected virtual void EnableBuyButtons(bool enabled)
        {

        }

        protected void OnBuyItem(StoreItem storeItem, int slotId = -1)
        {
            // Trading is disabled first. Each branch below either re-enables it directly or leaves
            // that to a popup callback.
            Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.DISABLE_ITEM_TRADING));
            _slotId = slotId;
            // The store item is fetched again by id, so the stored copy comes from the store model
            // rather than from the caller's instance.
            _storeItem = _storeModel.storeItems[storeItem.itemId];

            // Items with no store identifier, or a missing primary store service, use the in-game
            // confirmation. All others are bought through the primary store.
            if (_MSDKPrimaryStoreService == null || string.IsNullOrEmpty(storeItem.identifier))
            {
                Item item = _inventoryModel.GetItemById(_storeItem.itemId);

                // A horse purchase at the horse cap shows an informative popup instead of the
                // confirmation. Closing that popup pops the view and re-enables trading.
                if (item.mainCategory == ItemMainCategoryType.HORSE && _horsesModel.HasReachMaximumHorseCount())
                {
                    AbstractPopupView popup = PopupManager.instance.PushView((int)PopUpNames.INFORMATIVE);
                    popup.UpdateText(InformativePopupTranslations.TITLE, _langModel.GetText(_langModel.LoadFileFromName(_informativePopupTranslation.REACH_HORSES_COUNT_LIMIT_TITLE_TUPLE.file), _informativePopupTranslation.REACH_HORSES_COUNT_LIMIT_TITLE_TUPLE.key).ToUpper());
                    popup.UpdateText(InformativePopupTranslations.CONTENT, _langModel.GetText(_langModel.LoadFileFromName(_informativePopupTranslation.REACH_HORSES_COUNT_LIMIT_CONTENT_TUPLE.file), _informativePopupTranslation.REACH_HORSES_COUNT_LIMIT_CONTENT_TUPLE.key));
                    popup.validateSignal.Bind(OnCloseInformativePopup);
                    _waitForConfirmation = true;
                    return;
                }

                System.Action<int> acceptCallback;

                // For example, OnBuyItem(item, 3) sets _slotId to 3, so accepting dispatches
                // BUY_CYCLIC_ITEM for slot 3. The default of -1 leads to BUY_ITEM.
                if (_slotId != -1)
                {
                    acceptCallback = (popupId) => OnBuyingCyclicItemValidated(popupId);
                }
                else
                {
                    acceptCallback = (popupId) => OnBuyingItemValidated(popupId);
                }

                Dispatcher.Dispatch(
                    new BuyingConfirmationEvent(
                        BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION,
                        _storeItem,
                        ConcatItemSubCategoryAndItemName(item),
                        _langModel.GetText(_langModel.LoadFileFromName(_buyingConfirmationTranslations.BUYING_CONFIRMATION_TITLE_TUPLE.file),
                            _buyingConfirmationTranslations.BUYING_CONFIRMATION_TITLE_TUPLE.key),
                        item.price,
                        _slotId,
                        acceptCallback,
                        OnBuyingItemCancelled)
                );

                _waitForConfirmation = true;
            }
            else
            {
                // If either store-lock flag is set, the purchase is dropped and trading is
                // re-enabled at once. Otherwise the inventory transaction is prepared before the
                // store purchase starts.
                if (!_storeModel.areStoreItemsLocked && !_storeModel.arePrimaryStoreItemsLocked)
                {
                    _inventoryTransactionService.PrepareInventoryTransaction();
                    _MSDKPrimaryStoreService.BuyItem(storeItem.identifier);
                }
                else
                {
                    Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.ENABLE_ITEM_TRADING));
                }
            }

        }

        private void OnCloseInformativePopup(int popupId)
        {
            _waitForConfirmation = false;
            PopupManager.instance.PopView();
            Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.ENABLE_ITEM_TRADING));
        }

        private void OnBuyingItemCancelled(int popupId)
        {
            _waitForConfirmation = false;
            Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.ENABLE_ITEM_TRADING));
        }

        private void OnBuyingItemValidated(int popupId)
        {
            _waitForConfirmation = false;
            // The buy event carries one item id and a matching discount flag, which is true when
            // the store item's discount is non-zero.
            Dispatcher.Dispatch(new PlayerItemEvent(StoreEvent.BUY_ITEM, new List<uint> { _storeItem.itemId }, SourceType.SHOP, new List<bool> { _storeItem.discount != 0 }, 0, false));
        }

        private void OnBuyingCyclicItemValidated(int popupId)
        {
            _waitForConfirmation = false;
            Dispatcher.Dispatch(new StoreEvent(StoreEvent.BUY_CYCLIC_ITEM, _slotId, _storeItem.itemId));
        }

        /// <summary>
        /// Builds the confirmation body. It loads the content template, replaces ITEM_NAME_VAR with
        /// the localized item name, then replaces ITEM_CATEGORY_VAR with the localized category
        /// label. For example, the template "Buy {:itemName} ({:itemCategory})?" for a horse yields
        /// the horse's name and the horse category label.
        /// </summary>
        protected string ConcatItemSubCategoryAndItemName(Item item)
        {
            string itemName = _langModel.GetText(_langModel.LoadFileFromName(item.translationFile), item.localizedNameId);
            string itemCategory = _langModel.GetText(_langModel.LoadFileFromName(_buyingConfirmationTranslations.BUYING_CONFIRMATION_CONTENT_TUPLE.file),
                                            _buyingConfirmationTranslations.BUYING_CONFIRMATION_CONTENT_TUPLE.key);
            itemCategory = itemCategory.Replace(ITEM_NAME_VAR, itemName);

            TranslationTuple loc = null;
            switch (item.mainCategory)
            {
                case ItemMainCategoryType.CONSUMABLE:
                    loc = _bonusMainCategoryTranslation;
                    break;
                case ItemMainCategoryType.HORSE:
                    loc = _buyableHorseMainCategoryTranslation;
                    break;
                case ItemMainCategoryType.TREASURE:
                    loc = _treasureMainCategoryTranslation;
                    break;
                default:
                    // Every sub-category that reaches this default branch needs an entry in this
                    // dictionary.
                    loc = _itemTranslations.translationKeysByItemCategory[item.subCategory];
                    break;
            }

            return itemCategory.Replace(ITEM_CATEGORY_VAR, _langModel.GetText(_langModel.LoadFileFromName(loc.file), loc.key));
        }

        protected virtual void OnItemPreviewedCleared(ApplicationState newState)
        {
            
        }

        /// <summary>
        /// Runs when the store model signals initialized, and does nothing while the component is
        /// disabled. When a confirmation is pending, it re-reads the store item and item and
        /// dispatches the confirmation again with fresh data. The item UIs are refreshed in either
        /// case.
        /// </summary>
        private void StoreModelChangedHandler(bool a)
        {
            if (!enabled)
            {
                return;
            }
            if (_waitForConfirmation)
            {
                _storeItem = _storeModel.storeItems[_storeItem.itemId];
                Item item = _inventoryModel.GetItemById(_storeItem.itemId);
                System.Action<int> acceptCallback;

                if(_slotId != -1)
                {
                    acceptCallback = (popupId) => OnBuyingCyclicItemValidated(popupId);
                }
                else
                {
                    acceptCallback = (popupId) => OnBuyingItemValidated(popupId);
                }
                
                Dispatcher.Dispatch(
                    new BuyingConfirmationEvent(
                        BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION,
                        _storeItem,
                        ConcatItemSubCategoryAndItemName(item),
                        _langModel.GetText(_langModel.LoadFileFromName(_buyingConfirmationTranslations.BUYING_CONFIRMATION_TITLE_TUPLE.file),
                            _buyingConfirmationTranslations.BUYING_CONFIRMATION_TITLE_TUPLE.key),
                        item.price,
                        acceptCallback,
                        OnBuyingItemCancelled)
                );

            }
            RefreshItemUIs();
        }
    }
}
