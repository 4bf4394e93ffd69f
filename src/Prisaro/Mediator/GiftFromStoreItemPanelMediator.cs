/*
 * Lists store items that can be bought as a gift, on top of the store panel's behaviour. It opens
 * on the gift-from-store tab and its default sub-tab, and sets the price and discount on each
 * item's UI. In the cyclic shop it sets each slot's look from the slot's lock and availability
 * state. Buying dispatches the gift confirmation popup event, with true for regular items or the
 * slot id for cyclic ones. When store items are locked, the buy buttons are disabled.
 */
using Assets.Source.Mediator.Sound;
using Avocadow.Type;
using Prisaro.Event;
using Prisaro.Helper;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.View;
using Ownion.Event;
using UIManager.InputSystem;
using UIManager.Shape;
using UnityEngine;
using UnityEngine.Events;

namespace Prisaro.Mediator
{
    public class GiftFromStoreItemPanelMediator : StoreItemPanelMediator
    {
        protected override void InitMainState()
        {
            // The main state is set first, and its sub-state then comes from DEFAULT_SUB_STATES
            // for that same main state.
            OnStoreMainStateChanged(InventoryUIModel.DEFAULT_GIFT_FROM_STORE_MAIN_STATE);
            OnStoreSubStateChanged(InventoryUIModel.DEFAULT_SUB_STATES[InventoryUIModel.DEFAULT_GIFT_FROM_STORE_MAIN_STATE]);
        }

        protected override void InitializeItemUI(Item item, ItemUIBase itemUI)
        {
            GiftStoreItemUI storeItemUI = (GiftStoreItemUI)itemUI;
            
            StoreItem storeItem = _storeModel.storeItems[item.uniqueId];
            storeItemUI.SetPriceUI(item.price, storeItem.discount);
            storeItemUI.SetDiscountUI(storeItem.discount);

            // Outside the cyclic tab each item shows the generic UI; in the cyclic tab
            // SetCyclicSortedItems picks each slot's look.
            if (_inventoryUIModel.storeMainState != InventoryUIMainState.CYCLIC_SHOP_TAB)
            {
                storeItemUI.ShowGenericUI();
            }
        }

        protected override InputZone RegisterInputZone()
        {
            return InputEngine.instance.RegisterInputZone(_inputZoneId, new RectShape(new Rect(0, 0, Screen.width, Screen.height * 0.75f)));
        }

        protected override void SetCyclicSortedItems()
        {
            // Slot i pairs cyclicStoreItems[i] with _itemUIs[i] and with the unlock price and
            // discount arrays at i, so all of these must have at least as many entries as there
            // are cyclic items.
            int sortedItemCount = _storeModel.cyclicStoreItems.Count;

            for (int i = 0; i < sortedItemCount; i++)
            {
                // A fresh copy is made on each pass, because the buy lambda must keep its own slot
                // number rather than the shared loop variable.
                int slotId = i;
                StoreItem storeItem = _storeModel.cyclicStoreItems[slotId];
                GiftStoreItemUI itemUI = (GiftStoreItemUI)_itemUIs[slotId];

                Item item = _inventoryModel.GetItemById(storeItem.itemId);

                // The cases are checked in order: locked but unlockable, then locked, then
                // unlocked but unavailable, then buyable. The sale headband shows only in the two
                // locked cases.
                if (!storeItem.isUnlocked && storeItem.isUnlockable)
                {
                    itemUI.ShowUnlockUI();
                    itemUI.SetUnlockPriceUI(_storeModel.cyclicStoreConfiguration.unlockPrices[slotId]);
                    itemUI.ShowSaleHeadband(_storeModel.cyclicStoreConfiguration.hasDiscountOnUnlockPrices[slotId]);
                    // This listener is removed by RemoveListeners only while the store main state
                    // is the cyclic tab.
                    itemUI.unlockButton.onClick.AddListener(OnUnlockCyclicItem);
                }
                else if (!storeItem.isUnlocked)
                {
                    itemUI.ShowLockedUI();
                    itemUI.ShowSaleHeadband(_storeModel.cyclicStoreConfiguration.hasDiscountOnUnlockPrices[slotId]);
                }
                else if (!storeItem.isAvailable)
                {
                    itemUI.ShowUnavailableUI();
                    itemUI.ShowSaleHeadband(false);
                }
                else
                {
                    itemUI.ShowGenericUI();
                    itemUI.ShowSaleHeadband(false);
                    // Listeners are cleared first so that repeated calls do not pile up buy
                    // handlers on the same slot.
                    itemUI.buyButton.onClick.RemoveAllListeners();
                    itemUI.buyButton.onClick.AddListener(() => OnOfferCyclicItem(storeItem.itemId, slotId));
                }

                // The price and discount are set in all four cases.
                itemUI.SetPriceUI(item.price, storeItem.discount);
                itemUI.SetDiscountUI(storeItem.discount);
            }

        }

        protected override void AddListeners(Item item, ItemUIBase itemUI)
        {
            GiftStoreItemUI storeItemUI = (GiftStoreItemUI)itemUI;
            uint itemId = item.uniqueId;
            storeItemUI.selectButton.onClick.AddListener(() =>
            {
                OnSelectItem(new IdentifierWrapper(itemId), itemUI, false);
            });

            storeItemUI.buyButton.onClick.AddListener(() =>
            {
                OnOfferItem(itemId);
            });
        }

        protected override void RemoveListeners(ItemUIBase itemUI)
        {
            if (itemUI != null)
            {
                GiftStoreItemUI storeItemUI = (GiftStoreItemUI)itemUI;
                if (storeItemUI.selectButton != null)
                {
                    storeItemUI.selectButton.onClick.RemoveAllListeners();
                }
                if (storeItemUI.buyButton != null)
                {
                    storeItemUI.buyButton.onClick.RemoveAllListeners();
                }
                if (storeItemUI.unlockButton != null)
                {
                    if (_inventoryUIModel.storeMainState == InventoryUIMainState.CYCLIC_SHOP_TAB)
                    {
                        storeItemUI.unlockButton.onClick.RemoveAllListeners();
                    }
                }
            }
        }

        private void OnOfferItem(uint itemId)
        {
            Dispatcher.Dispatch(new OpenSendGiftConfirmationPopupEvent(OpenSendGiftConfirmationPopupEvent.OPEN_POPUP, itemId, true));
        }

        /// <summary>
        /// Passes the slot id in place of the bool, so the popup event gets the cyclic slot.
        /// </summary>
        private void OnOfferCyclicItem(uint itemId, int slotId)
        {
            Dispatcher.Dispatch(new OpenSendGiftConfirmationPopupEvent(OpenSendGiftConfirmationPopupEvent.OPEN_POPUP, itemId, slotId));
        }

        protected override void OnStoreItemsLocked(bool locked)
        {
            EnableBuyButtons(!locked);
        }

        protected override void EnableBuyButtons(bool enabled)
        {
            // Toggles each Button component's enabled flag, so the buttons stop taking clicks
            // while they are disabled.
            for (int i = 0; i < _itemUIs.Count; i++)
            {
                ((GiftStoreItemUI)_itemUIs[i]).buyButton.enabled = enabled;
            }
        }
    }
}
