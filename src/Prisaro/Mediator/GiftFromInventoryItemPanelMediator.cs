/*
 * Lists the items the player owns so that one can be offered as a gift, and keeps that list in
 * step with inventory and horse changes. Once the models are ready, GetItems sorts the player's
 * items into one list per tab in _preSortedItems. Each change of tab or sub-tab then filters the
 * current tab's list, drops default items, sorts the rest by price and hands them to
 * SetSortedItems. Inventory and paddock-horse events rebuild those lists, refresh the item UIs or
 * re-sort the panel. Destroy unbinds each callback that ModelsReady binds.
 */
using Assets.Source.Mediator.Sound;
using Avocadow.Type;
using Prisaro.Event;
using Prisaro.Helper;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.View;
using Ownion.Event;
using System.Collections.Generic;
using UIManager.InputSystem;
using UIManager.Shape;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
    public class GiftFromInventoryItemPanelMediator : AbstractItemPanelMediator
    {
        /// <summary>
        /// These are the only keys ever added to _preSortedItems, so any other main state reaching
        /// GetSortedItems or OnItemsChanged would throw KeyNotFoundException.
        /// </summary>
        private static readonly List<InventoryUIMainState> INVENTORY_MAINSTATES = new List<InventoryUIMainState> { InventoryUIMainState.RIDER_ITEM_TAB, InventoryUIMainState.HORSE_ITEM_TAB, InventoryUIMainState.CONSUMABLE_TAB };

        private InventoryUIModel _inventoryUIModel;
        /// <summary>
        /// Holds one list per tab, keyed by tab, including default items, which GetSortedItems
        /// removes later.
        /// </summary>
        private Dictionary<InventoryUIMainState, List<Item>> _preSortedItems = new Dictionary<InventoryUIMainState, List<Item>>();
        
        public override void Initialize()
        {
            base.Initialize();
            
            _horsesModel = WaitModel<HorsesModel>();
            
            _inventoryModel = WaitModel<InventoryModel>();
            _inventoryUIModel = GetModel<InventoryUIModel>();
        }

        protected override InputZone RegisterInputZone()
        {
            // The zone spans the full screen width and three quarters of its height from the
            // origin; on a 1920x1080 screen that is a 1920x810 rectangle.
            return InputEngine.instance.RegisterInputZone(_inputZoneId, new RectShape(new Rect(0, 0, Screen.width, Screen.height * 0.75f)));
        }

        public override void Destroy()
        {
            base.Destroy();

            // Every entry in _itemUIs is cast to GiftInventoryItemUI, so each entry must be that
            // type.
            GiftInventoryItemUI itemUI;
            for (int i = 0; i < _itemUIs.Count; i++)
            {
                itemUI = (GiftInventoryItemUI)_itemUIs[i];
                if (itemUI != null && itemUI.giftButton != null)
                {
                    itemUI.giftButton.onClick.RemoveAllListeners();
                }
            }

            // The null and HasCallback checks let Destroy run even if Initialize or ModelsReady
            // never got as far as binding these handlers.
            if (_horsesModel != null)
            {
                _horsesModel.UnbindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
            }
            
            if (_inventoryModel != null)
            {
                if (_inventoryModel.itemAdded.HasCallback(OnItemAdded))
                {
                    _inventoryModel.itemAdded.Unbind(OnItemAdded);
                }
                
                if (_inventoryModel.itemNewStateChanged.HasCallback(OnItemsNewStatesChanged))
                {
                    _inventoryModel.itemNewStateChanged.Unbind(OnItemsNewStatesChanged);
                }
                
                if (_inventoryModel.itemEquipped.HasCallback(OnItemEquipped))
                {
                    _inventoryModel.itemEquipped.Unbind(OnItemEquipped);
                }
                
                if (_inventoryModel.itemRemoved.HasCallback(OnItemRemoved))
                {
                    _inventoryModel.itemRemoved.Unbind(OnItemRemoved);
                }
            }
            
            if (_inventoryUIModel != null)
            {
                if (_inventoryUIModel.inventoryMainStateChanged.HasCallback(OnInventoryMainStateChanged))
                {
                    _inventoryUIModel.inventoryMainStateChanged.Unbind(OnInventoryMainStateChanged);
                }

                if (_inventoryUIModel.inventorySubStateChanged.HasCallback(OnInventorySubStateChanged))
                {
                    _inventoryUIModel.inventorySubStateChanged.Unbind(OnInventorySubStateChanged);
                }
            }
        }

        public override void ModelsReady()
        {
            // The per-tab lists are filled before the base class is told the models are ready and
            // before the call to OnInventoryMainStateChanged below reads them.
            GetItems();

            base.ModelsReady();
            
            _horsesModel.BindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
            
            _inventoryModel.itemAdded.Bind(OnItemAdded);
            _inventoryModel.itemEquipped.Bind(OnItemEquipped);
            _inventoryModel.itemRemoved.Bind(OnItemRemoved);
            _inventoryModel.itemNewStateChanged.Bind(OnItemsNewStatesChanged);

            _inventoryUIModel.inventoryMainStateChanged.Bind(OnInventoryMainStateChanged);
            _inventoryUIModel.inventorySubStateChanged.Bind(OnInventorySubStateChanged);
            
            // Applies the current tab once, so the panel starts populated without waiting for a
            // state-change event.
            OnInventoryMainStateChanged(_inventoryUIModel.inventoryMainState);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Before ModelsReady the per-tab lists are empty, so re-sorting is skipped until then.
            if(_modelsAreReady)
            {
                GetSortedItems(_inventoryUIModel.inventoryMainState, _inventoryUIModel.inventorySubState);
            }
        }

        protected override ApplicationState GetApplicationState()
        {
            return ApplicationState.CUSTOMIZATION;
        }

        private void GetItems()
        {
            // Without Clear, the Add below would throw on a duplicate key on every rebuild after
            // the first.
            _preSortedItems.Clear();
            List<uint> playerItemIds = null;
            Item item;
            for (int i = 0; i < INVENTORY_MAINSTATES.Count; i++)
            {
                _preSortedItems.Add(INVENTORY_MAINSTATES[i], new List<Item>());
                // Each tab is mapped to its main category through MAIN_CATEGORIES, and each id is
                // resolved to its Item; quantities play no part here, so each id appears once.
                playerItemIds = _inventoryModel.GetPlayerItemIdsByItemMainCategoryType(InventoryUIModel.MAIN_CATEGORIES[INVENTORY_MAINSTATES[i]]);
                for (int j = 0; j < playerItemIds.Count; j++)
                {
                    item = _inventoryModel.GetItemById(playerItemIds[j]);
                    _preSortedItems[INVENTORY_MAINSTATES[i]].Add(item);
                }
            }
        }

        protected override void InitializeItemUI(Item item, ItemUIBase itemUI)
        {
            GiftInventoryItemUI giftInventoryItemUI = (GiftInventoryItemUI)itemUI;

            bool equipped = false;

            // Rider subcategories are checked against the rider's gear and all other items against
            // the current paddock horse, which is why a paddock horse change refreshes the UIs.
            uint ownerId = ItemSubCategoryTypeHelper.RIDER_SUBCATEGORIES.Contains(item.subCategory) ? InventoryModel.RIDER_OWNER_ID : _horsesModel.GetCurrentPaddockHorse().id;
            
            List<Item> equippedItems = _inventoryModel.GetEquippedItems(ownerId);

            if (equippedItems.Contains(item))
            {
                giftInventoryItemUI.itemStateUI.SetItemState(ItemStateUI.ItemStateUIType.EQUIPPED);
                equipped = true;
            }

            if (!equipped)
            {
                // The index picks the state: a default item gives 1 (DEFAULT); otherwise an id in
                // newItems gives 2 (NEW); otherwise 0 (NONE). A default item that is also new
                // shows DEFAULT.
                giftInventoryItemUI.itemStateUI.SetItemState(new[] {ItemStateUI.ItemStateUIType.NONE, ItemStateUI.ItemStateUIType.DEFAULT, ItemStateUI.ItemStateUIType.NEW}[item.defaultItem ? 1 : _inventoryModel.newItems.Contains(item.uniqueId) ? 2 : 0]);
            }
            
            // Only consumables show a counter, filled with the quantity the inventory model holds
            // for the id.
            if (item.mainCategory == ItemMainCategoryType.CONSUMABLE)
            {
                giftInventoryItemUI.counterText.text = _inventoryModel.GetItemQuantity(item.uniqueId).ToString();
                giftInventoryItemUI.counterText.gameObject.SetActive(true);
            }
            else
            {
                giftInventoryItemUI.counterText.gameObject.SetActive(false);
            }
        }

        protected override void AddListeners(Item item, ItemUIBase itemUI)
        {
            GiftInventoryItemUI giftInventoryItemUI = (GiftInventoryItemUI)itemUI;
            // The id is copied into a local so both lambdas keep this value for as long as they
            // stay registered.
            uint itemId = item.uniqueId;
            giftInventoryItemUI.selectButton.onClick.AddListener(() =>
            {
                OnSelectItem(new IdentifierWrapper(itemId), itemUI, false);
            });

            giftInventoryItemUI.giftButton.onClick.AddListener(() =>
            {
                OnOfferItem(itemId);
            });

            // The click sound, when the component is present, is one more listener, so
            // RemoveAllListeners on the gift button removes it too.
            ButtonClickFXMediator buttonClickSoundMediator = giftInventoryItemUI.giftButton.GetComponent<ButtonClickFXMediator>();
            if (buttonClickSoundMediator != null)
            {
                giftInventoryItemUI.giftButton.onClick.AddListener(buttonClickSoundMediator.ButtonClickHandler);
            }

            giftInventoryItemUI.giftButton.interactable = true;
        }

        protected override void RemoveListeners(ItemUIBase itemUI)
        {
            GiftInventoryItemUI giftInventoryItemUI = (GiftInventoryItemUI)itemUI;

            giftInventoryItemUI.selectButton.onClick.RemoveAllListeners();
            giftInventoryItemUI.giftButton.onClick.RemoveAllListeners();
        }

        private void OnCurrentPaddockHorseChanged(Horse paddockHorse)
        {
            RefreshItemUIs();
        }

        /// <summary>
        /// A new item can belong to any tab, so the lists are rebuilt first; the UIs refresh only
        /// if the id (v0) is in the current tab.
        /// </summary>
        private void OnItemAdded(Tuple<uint,SourceType> itemTuple)
        {
            GetItems();
            OnItemsChanged(itemTuple.v0);
        }

        /// <summary>
        /// v1 of the tuple is the value compared with item ids.
        /// </summary>
        private void OnItemEquipped(Tuple<uint, uint> itemTuple)
        {
            OnItemsChanged(itemTuple.v1);
        }

        /// <summary>
        /// When some quantity remains, the item stays listed and only its UI needs a refresh; at
        /// zero the panel is re-sorted so that the item drops out.
        /// </summary>
        private void OnItemRemoved(uint itemId)
        {
            GetItems();
            uint itemQuantity = (uint)_inventoryModel.GetItemQuantity(itemId);
            if (itemQuantity != 0)
            {
                OnItemsChanged(itemId);
            }
            else
            {
                GetSortedItems(_inventoryUIModel.inventoryMainState, _inventoryUIModel.inventorySubState);
            }
        }

        private void OnItemsNewStatesChanged(List<uint> itemIds)
        {
            RefreshItemUIs();
        }

        /// <summary>
        /// Only the current tab's list is searched; the first match refreshes all item UIs, and no
        /// match leaves the UI as it is.
        /// </summary>
        private void OnItemsChanged(uint itemId)
        {
            List<Item> items = _preSortedItems[_inventoryUIModel.inventoryMainState];
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].uniqueId == itemId)
                {
                    RefreshItemUIs();
                    break;
                }
            }
        }

        private void OnInventoryMainStateChanged(InventoryUIMainState mainState)
        {
            GetSortedItems(mainState, _inventoryUIModel.inventorySubState);
        }
        
        private void OnInventorySubStateChanged(InventoryUISubState newSubState)
        {
            GetSortedItems(_inventoryUIModel.inventoryMainState, newSubState);
        }

        private void GetSortedItems(InventoryUIMainState mainState, InventoryUISubState subState)
        {
            List<ItemSubCategoryType> subCategories = null;
            List<Item> sortedItems = null;
            if (_inventoryUIModel.inventorySubState == InventoryUISubState.SUBSTATE_ALL)
            {
                // For SUBSTATE_ALL the list is the stored one itself, so the RemoveAll and Sort
                // below act on _preSortedItems, whereas FindAll builds a new list.
                sortedItems = _preSortedItems[mainState];
            }
            else
            {
                subCategories = InventoryUIModel.INVENTORY_ITEM_CATEGORIES[subState];
                // Keeps the items whose subcategory appears in the sub-state's category list.
                sortedItems = _preSortedItems[mainState].FindAll((item) => subCategories.IndexOf(item.subCategory) != -1);
            }

            sortedItems.RemoveAll((item) => item.defaultItem);

            sortedItems.Sort(new ItemPriceComparer());
            
            SetSortedItems(sortedItems);
        }

        private void OnOfferItem(uint itemId)
        {
            // Passes false, where the store panel passes true for the same event.
            Dispatcher.Dispatch(new OpenSendGiftConfirmationPopupEvent(OpenSendGiftConfirmationPopupEvent.OPEN_POPUP, itemId, false));
        }
    }
}
