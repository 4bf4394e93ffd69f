/*
 * Fills the inventory item panel for the rider, horse and consumable tabs. It caches each tab's
 * player items and default items, filters the current tab by the sub state's subcategories, sorts
 * by price with default items moved to the front, and hands the result to the base panel. Each
 * item UI gets an equipped, default, new or empty state badge, a quantity counter for consumables,
 * and button listeners that select the item and, for non-consumables, equip it through the item's
 * EquipItemMediator. Inventory and UI-state events rebuild the caches or re-sort the view.
 * ModelsReady fills the caches before anything else, and Destroy undoes every binding.
 */
using System.Collections.Generic;
using UnityEngine;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Command;
using Avocadow.Type;
using Prisaro.Helper;
using Prisaro.View;
using UnityEngine.UI;
using Prisaro.Mediator.Customization;
using Avocadow.Model;

namespace Prisaro.Mediator
{
    [AddComponentMenu("Scripts/Prisaro/Mediator/GUI/Inventory/InventoryItemPanelMediator")]
    public class InventoryItemPanelMediator : AbstractItemPanelMediator
    {
        /// <summary>
        /// These are the three main tabs that GetItems and GetDefaultItems cache, and every main
        /// state used to index the two caches must be one of them.
        /// </summary>
        private static readonly List<InventoryUIMainState> INVENTORY_MAINSTATES;
		
        private InventoryUIModel _inventoryUIModel;

        /// <summary>
        /// Maps an item's uniqueId to the EquipItemMediator on the UI most recently initialized for
        /// it; OnEquipItem reaches that component through this map.
        /// </summary>
        private Dictionary<uint, EquipItemMediator> _equipItemMediators = new Dictionary<uint, EquipItemMediator>();
        /// <summary>
        /// Holds every player item for each main tab, in the order the inventory returns the ids,
        /// and is rebuilt when items are added or removed.
        /// </summary>
        private Dictionary<InventoryUIMainState, List<Item>> _preSortedItems = new Dictionary<InventoryUIMainState, List<Item>>();
        /// <summary>
        /// Holds only the default items for each main tab; GetSortedItems uses it to move those
        /// items to the front.
        /// </summary>
        private Dictionary<InventoryUIMainState, List<Item>> _preSortedDefaultItems = new Dictionary<InventoryUIMainState, List<Item>>();

        static InventoryItemPanelMediator()
        {
            List<InventoryUIMainState> l = new List<InventoryUIMainState>();
            l.Add(InventoryUIMainState.RIDER_ITEM_TAB);
            l.Add(InventoryUIMainState.HORSE_ITEM_TAB);
            l.Add(InventoryUIMainState.CONSUMABLE_TAB);

            INVENTORY_MAINSTATES = l;
        }

        public override void Initialize()
        {
            base.Initialize();

			_inventoryUIModel = GetModel<InventoryUIModel>();
        }

        public override void Destroy()
        {
            base.Destroy();

            // Strips the button listeners from every item UI, then unbinds each callback that
            // ModelsReady bound.
            InventoryItemUI itemUI = null;
            for (int i = 0; i < _itemUIs.Count; ++i)
            {
                itemUI = (InventoryItemUI)_itemUIs[i];
                if (itemUI != null && itemUI.equipButton != null)
                {
                    itemUI.equipButton.onClick.RemoveAllListeners();
                }
            }
			
            if (_horsesModel != null)
            {
                _horsesModel.UnbindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
            }

            if (_inventoryModel != null)
            {
                // HasCallback guards each Unbind because ModelsReady may never have bound them.
                if (_inventoryModel.itemAdded.HasCallback(OnItemAdded))
                {
                    _inventoryModel.itemAdded.Unbind(OnItemAdded);
                }

                if (_inventoryModel.itemEquipped.HasCallback(OnItemEquipped))
                {
                    _inventoryModel.itemEquipped.Unbind(OnItemEquipped);
                }

                if (_inventoryModel.itemRemoved.HasCallback(OnItemRemoved))
                {
                    _inventoryModel.itemRemoved.Unbind(OnItemRemoved);
                }
				
                if (_inventoryModel.itemNewStateChanged.HasCallback(OnItemsNewStatesChanged))
                {
                    _inventoryModel.itemNewStateChanged.Unbind(OnItemsNewStatesChanged);
                }
            }

            if (_inventoryUIModel != null)
            {
                if (_inventoryUIModel.inventoryMainStateChanged.HasCallback(OnInventoryMainStateChanged))
                    _inventoryUIModel.inventoryMainStateChanged.Unbind(OnInventoryMainStateChanged);

                if (_inventoryUIModel.inventorySubStateChanged.HasCallback(OnInventorySubStateChanged))
                    _inventoryUIModel.inventorySubStateChanged.Unbind(OnInventorySubStateChanged);
            }
        }

        public override void ModelsReady()
        {
            // The caches are filled first, before base.ModelsReady, because the handlers bound
            // below and the call at the end index them by main state.
            GetDefaultItems();
            GetItems();

            base.ModelsReady();

            _horsesModel.BindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
            _inventoryModel.itemAdded.Bind(OnItemAdded);
            _inventoryModel.itemEquipped.Bind(OnItemEquipped);
            _inventoryModel.itemRemoved.Bind(OnItemRemoved);
            _inventoryModel.itemNewStateChanged.Bind(OnItemsNewStatesChanged);
            _inventoryUIModel.inventoryMainStateChanged.Bind(OnInventoryMainStateChanged);
            _inventoryUIModel.inventorySubStateChanged.Bind(OnInventorySubStateChanged);

            // Builds the list for the tab that is already selected, since the binding only reports
            // later changes.
            OnInventoryMainStateChanged(_inventoryUIModel.inventoryMainState);
        }

        protected override void OnEnable()
        {
			base.OnEnable();
            // Before ModelsReady the caches are still empty, so nothing is rebuilt.
            if (_modelsAreReady)
            {
			    GetSortedItems(_inventoryUIModel.inventoryMainState, _inventoryUIModel.inventorySubState);
            }
        }

        protected override ApplicationState GetApplicationState()
        {
            return ApplicationState.CUSTOMIZATION;
        }
		
        private void GetDefaultItems()
        {
            // Clearing first keeps a repeated call from hitting an existing key in Add.
            _preSortedDefaultItems.Clear();
            List<uint> itemIds = null;
            Item item = null;
            for (int i = 0; i < INVENTORY_MAINSTATES.Count; ++i)
            {
                _preSortedDefaultItems.Add(INVENTORY_MAINSTATES[i], new List<Item>());
                // Maps the tab to its item main category through InventoryUIModel.MAIN_CATEGORIES
                // and asks the inventory for the player's ids in that category.
                itemIds = _inventoryModel.GetPlayerItemIdsByItemMainCategoryType(InventoryUIModel.MAIN_CATEGORIES[INVENTORY_MAINSTATES[i]]);
                for (int j = 0; j < itemIds.Count; ++j)
                {
                    item = _inventoryModel.GetItemById(itemIds[j]);
                    if(item.defaultItem)
                        _preSortedDefaultItems[INVENTORY_MAINSTATES[i]].Add(item);
                }
            }
        }
		
        private void GetItems()
        {
            // Walks the tabs the same way as GetDefaultItems but keeps every item, and clears
            // first so Add cannot meet an existing key.
            _preSortedItems.Clear();
            List<uint> itemIds = null;
            Item item = null;
            for (int i = 0; i < INVENTORY_MAINSTATES.Count; ++i)
            {
                _preSortedItems.Add(INVENTORY_MAINSTATES[i], new List<Item>());
                itemIds = _inventoryModel.GetPlayerItemIdsByItemMainCategoryType(InventoryUIModel.MAIN_CATEGORIES[INVENTORY_MAINSTATES[i]]);
                for (int j = 0; j < itemIds.Count; ++j)
                {
                    item = _inventoryModel.GetItemById(itemIds [j]);
                    _preSortedItems[INVENTORY_MAINSTATES [i]].Add(item);
                }
            }
        }

        protected override void InitializeItemUI(Item item, ItemUIBase itemUI)
        {
            InventoryItemUI inventoryItemUI = (InventoryItemUI)itemUI;
            bool isEquipped = false;
            // Items in a rider subcategory belong to the rider; any other item is checked against
            // the horse now in the paddock, so badges follow the horse being viewed.
            uint ownerId = ItemSubCategoryTypeHelper.RIDER_SUBCATEGORIES.Contains(item.subCategory) ? InventoryModel.RIDER_OWNER_ID : _horsesModel.GetCurrentPaddockHorse().id;

            List<Item> equippedItems = _inventoryModel.GetEquippedItems(ownerId);
            if (equippedItems.Contains(item))
            {
                inventoryItemUI.itemStateUI.SetItemState(ItemStateUI.ItemStateUIType.EQUIPPED);
                isEquipped = true;
            }
			
            // Badge precedence puts equipped first, then default, then new when the id is in the
            // inventory's new set, and otherwise none, so a default item is never shown as new.
            if(!isEquipped)
            {
                inventoryItemUI.itemStateUI.SetItemState(!item.defaultItem ?
                    (_inventoryModel.newItems.Contains(item.uniqueId)
                        ? ItemStateUI.ItemStateUIType.NEW
                        : ItemStateUI.ItemStateUIType.NONE)
                    : ItemStateUI.ItemStateUIType.DEFAULT);
            }

            // Only consumables show a count, which is taken from the inventory's quantity for that
            // id.
            if (item.mainCategory == ItemMainCategoryType.CONSUMABLE)
            {
                inventoryItemUI.counterText.text = _inventoryModel.GetItemQuantity(item.uniqueId).ToString();
                inventoryItemUI.counterText.gameObject.SetActive(true);
            }
            else
            {
                inventoryItemUI.counterText.gameObject.SetActive(false);
            }

            EquipItemMediator m = itemUI.GetComponent<EquipItemMediator>();
            // The key is added on first sight and then overwritten, so the map holds the
            // EquipItemMediator from the latest UI built for that id, or null if that UI has none.
            if (!_equipItemMediators.ContainsKey(item.uniqueId))
                _equipItemMediators.Add(item.uniqueId, null);

            _equipItemMediators[item.uniqueId] = m;
        }
		
        protected override void AddListeners(Item item, ItemUIBase itemUI)
        {
            InventoryItemUI inventoryItemUI = (InventoryItemUI)itemUI;

            // Copied into a local so each closure keeps this item's id.
            uint itemId = item.uniqueId;

            // Both listeners sit on the same button, so a click first selects the item and then,
            // for non-consumables, equips it.
            inventoryItemUI.equipButton.onClick.AddListener(() =>
            {
                OnSelectItem(new IdentifierWrapper(itemId), itemUI);
            });

            if (item.mainCategory != ItemMainCategoryType.CONSUMABLE)
            {
                inventoryItemUI.equipButton.onClick.AddListener(() =>
                {
                    OnEquipItem(itemId);
                });
            }
        }

        protected override void RemoveListeners(ItemUIBase itemUI)
        {
            InventoryItemUI inventoryItemUI = (InventoryItemUI)itemUI;
            // Removes every listener on the equip button, including both listeners that
            // AddListeners adds.
            inventoryItemUI.equipButton.onClick.RemoveAllListeners();
        }

        #region Event Handling

        private void OnCurrentPaddockHorseChanged(Horse paddockHorse)
        {
            // Equipped badges depend on the paddock horse, so the visible item UIs are refreshed.
            RefreshItemUIs();
        }

        private void OnItemAdded(Tuple<uint, SourceType> itemTuple)
        {
            // A new item changes the cached lists, so the cache is rebuilt and the current view is
            // re-sorted to include it.
            GetItems();
            GetSortedItems(_inventoryUIModel.inventoryMainState, _inventoryUIModel.inventorySubState);
        }

        private void OnItemEquipped(Tuple<uint, uint> itemTuple)
        {
            OnItemsChanged(itemTuple.v1);
        }

        private void OnItemRemoved(uint itemId)
        {
            GetItems();
            // While some quantity remains the item stays listed and only its UI needs a refresh;
            // at zero it must leave the list, so the view is re-sorted.
            if (_inventoryModel.GetItemQuantity(itemId) != 0)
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

        private void OnItemsChanged(uint itemId)
        {
            // The refresh happens only when the item is in the current main tab's cached list;
            // changes in other tabs wait until that tab is shown.
            List<Item> items = _preSortedItems[_inventoryUIModel.inventoryMainState];
            for (int i = 0; i < items.Count; ++i)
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
            List<Item> results = null;
            List<Item> defaultResults = null;

            // When the UI model's sub state is ALL, results are the cached lists themselves, so
            // the sort and reordering below also reorder the cache. Otherwise FindAll builds new
            // lists holding only the items whose subcategory is among the sub state's categories.
            if (_inventoryUIModel.inventorySubState == InventoryUISubState.ALL)
            {
                results = _preSortedItems[mainState];
                defaultResults = _preSortedDefaultItems[mainState];
            }
            else
            {
                List<ItemSubCategoryType> subCategories = InventoryUIModel.INVENTORY_ITEM_CATEGORIES[subState];

                results = _preSortedItems[mainState].FindAll((Item item) =>
                {
                    return subCategories.IndexOf(item.subCategory) != -1;
                });

                defaultResults = _preSortedDefaultItems[mainState].FindAll((Item item) =>
                {
                    return subCategories.IndexOf(item.subCategory) != -1;
                });
            }

            // ItemPriceComparer sets the base order, and the loop below then pulls the default
            // items to the front.
            results.Sort(new ItemPriceComparer());
            defaultResults.Sort(new ItemPriceComparer());

            // Walking the defaults backwards and inserting each one at index 0 keeps their price
            // order. For example, with defaults [D1, D2] and results [A, D2, B, D1], the steps
            // give [D2, A, B, D1] and then [D1, D2, A, B].
            for (int i = defaultResults.Count - 1; i >= 0; --i)
            {
                results.Remove(defaultResults[i]);
                results.Insert(0, defaultResults[i]);
            }

            SetSortedItems(results);
            
            // Select the first item of the list
            if (results.Count > 0 && mainState != InventoryUIMainState.HORSE_ITEM_TAB && mainState != InventoryUIMainState.RIDER_ITEM_TAB)
            {
                // Outside the rider and horse tabs the first result is selected, paired with the
                // first item UI.
                OnSelectItem(new IdentifierWrapper(results[0].uniqueId), _itemUIs[0]);
            }
            else if(_applicationModel.applicationState == ApplicationState.CUSTOMIZATION || _applicationModel.applicationState == ApplicationState.FIRST_CUSTOMIZATION)
            {
                // In a customization state the rider and horse tabs select the owner's equipped
                // item in the sub state's first subcategory. The item's position in
                // _visibleItemIds gives the index, and the same index picks its UI from _itemUIs.
                int index = -1;
                Item item = null;
                if (mainState == InventoryUIMainState.HORSE_ITEM_TAB)
                {
                    item = _inventoryModel.GetEquippedItemByItemSubCategoryType(_horsesModel.GetCurrentPaddockHorse().id, InventoryUIModel.INVENTORY_ITEM_CATEGORIES[subState][0]);
                }
                else if (mainState == InventoryUIMainState.RIDER_ITEM_TAB)
                {
                    item = _inventoryModel.GetEquippedItemByItemSubCategoryType(InventoryModel.RIDER_OWNER_ID, InventoryUIModel.INVENTORY_ITEM_CATEGORIES[subState][0]);
                }

                if (item != null)
                {
                    for (int i = 0; i < _visibleItemIds.Count; ++i)
                    {
                        if (_visibleItemIds[i] == item.uniqueId)
                        {
                            index = i;
                            break;
                        }
                    }
                }

                // index stays -1 when nothing is equipped in that subcategory or the equipped item
                // is not visible, and in that case the selection is cleared.
                if (index != -1)
                {
                    OnSelectItem(new IdentifierWrapper(item.uniqueId), _itemUIs[index]);
                }
                else
                {
                    OnSelectItem(new IdentifierWrapper(), null); //don't select any item since it's none
                }
            }
            else
            {
                OnSelectItem(new IdentifierWrapper(), null); //don't select any item since it's none
            }
        }

        #endregion

        #region Commands

        private void OnEquipItem(uint itemId)
        {
			// Items whose UI had no recorded mediator are ignored.
			if (_equipItemMediators.ContainsKey(itemId))
            {
                EquipItemMediator m = _equipItemMediators[itemId];
                m.EquipItem(itemId);
            }
        }

        private void OnOfferItem(uint itemId)
        {
            //dispatch confimation popup open event for this item id
            Dispatcher.Dispatch(new OpenSendGiftConfirmationPopupEvent(OpenSendGiftConfirmationPopupEvent.OPEN_POPUP, itemId, false));
        }
        #endregion
    }
}
