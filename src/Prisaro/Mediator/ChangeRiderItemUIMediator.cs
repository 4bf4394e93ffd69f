/*
 * Cycles the rider's equipped item within one subcategory through the items the player owns,
 * driven by a Unity Button on the same object. ModelsReady caches the owned items of the
 * configured subcategory and all owned torso items, binds lock updates and enables the button.
 * Each OnItemChanged call blocks item selection, dispatches equip events for the next item, and
 * waits for the rider customization callback to lift the block. Torso changes jump to a paired
 * torso id instead of the next item in the list, and skin changes also re-equip the torso that
 * matches the new skin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Avocadow.Type;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Model.Customization;
using Prisaro.Type;
using Prisaro.Type.Customization;
using Prisaro.Type.Enum;
using Valmetec.Event;
using Valmetec.Mediator;
using Ownion.Mediator;
using Ownion.Event;

namespace Prisaro.Mediator {
    [AddComponentMenu("Scripts/Prisaro/Mediator/UI/ChangeRiderItemUIMediator")]
    [RequireComponent(typeof(Button))]
    public class ChangeRiderItemUIMediator : AbstractMediator {
        /// <summary>
        /// Subcategory whose owned items this button cycles through; set in the inspector.
        /// </summary>
        [SerializeField] public ItemSubCategoryType subCategory;
        
        // Non-public attributes.
        private CustomizationModel _customizationModel;
        private InventoryModel _inventoryModel;

        /// <summary>
        /// Owned items of subCategory, in the order the inventory model returns their ids; built
        /// once in ModelsReady and indexed cyclically by OnItemChanged.
        /// </summary>
        private List<Item> _categorizedItems;
        /// <summary>
        /// Owned torso items, used only when a skin change must also swap the equipped torso.
        /// </summary>
        private List<Item> _categorizedItems2;

        private Button _button;

        public ChangeRiderItemUIMediator() { }

        public override void Initialize() {
            _customizationModel = WaitModel<CustomizationModel>();
            _inventoryModel = WaitModel<InventoryModel>();

            _button = GetComponent<Button>();
            // Kept disabled until ModelsReady has filled the item lists that OnItemChanged indexes
            // into.
            _button.interactable = false;
        }

        public override void Destroy() {
            // riderCustomized is bound only between a click and its customization callback, so
            // each unbind is guarded with HasCallback.
            if (_customizationModel != null) {
                if (_customizationModel.riderCustomized.HasCallback(OnRiderCustomized)) {
                    _customizationModel.riderCustomized.Unbind(OnRiderCustomized);
                }
            }
            if (_inventoryModel != null) {
                if (_inventoryModel.itemEquipped.HasCallback(OnItemEquipped)) {
                    _inventoryModel.itemEquipped.Unbind(OnItemEquipped);
                }
                if (_inventoryModel.itemSelectionLocked.HasCallback(OnItemSelectionLocked)) {
                    _inventoryModel.itemSelectionLocked.Unbind(OnItemSelectionLocked);
                }
            }
        }

        public override void ModelsReady() {
            List<uint> ids = _inventoryModel.GetPlayerItemIdsByItemSubCategoryType(subCategory);
            _categorizedItems = new List<Item>();

            // Ids are resolved to Item objects so IndexOf can later match the equipped item
            // returned by GetEquippedItem.
            for (int i = 0; i < ids.Count; ++i) _categorizedItems.Add(_inventoryModel.GetItemById(ids[i]));

            ids = _inventoryModel.GetPlayerItemIdsByItemSubCategoryType(ItemSubCategoryType.TORSO);
            _categorizedItems2 = new List<Item>();

            for (int i = 0; i < ids.Count; ++i) _categorizedItems2.Add(_inventoryModel.GetItemById(ids[i]));

            _inventoryModel.itemEquipped.Bind(OnItemEquipped);
            _inventoryModel.itemSelectionLocked.Bind(OnItemSelectionLocked);
            // Runs after the lists are filled because the enabled state depends on their counts.
            _button.interactable = IsButtonInteractable();
        }

        private bool IsButtonInteractable() {
            // Torso needs more than three owned items to be cyclable, other subcategories more
            // than one; for example two owned skins enable the button, while three owned torsos
            // leave it disabled.
            return subCategory == ItemSubCategoryType.TORSO ?
                _categorizedItems.Count > 3 : _categorizedItems.Count > 1;
        }
        
        private void OnItemSelectionLocked(bool isSelectionLocked) {
            // A lock always disables the button; releasing it restores the count-based rule rather
            // than forcing the button on.
            _button.interactable = isSelectionLocked ? false : IsButtonInteractable();
        }

        // Module methods.
        public void OnItemChanged() {
            // Selection is blocked first and the one-shot riderCustomized handler bound, so no
            // other item can be picked until the rider has been re-customized.
            Dispatcher.Dispatch(new MVCEvent(InventoryEvent.DISABLE_ITEM_SELECTION));
            _customizationModel.riderCustomized.Bind(OnRiderCustomized);

            Item currItem = GetEquippedItem(subCategory);
            int currItemIdx = _categorizedItems.IndexOf(currItem);
            // Wraps to the start: with three items and the current one at index 2, the next index
            // is 0.
            int nextItemIdx = currItemIdx + 1 >= _categorizedItems.Count ? 0 : currItemIdx + 1;
            Item nextItem = _categorizedItems[nextItemIdx];

            // With only one owned item the wrap lands back on the current item, and no equip event
            // is sent.
            if (nextItem.CompareTo(_categorizedItems[currItemIdx]) != 0) {
                if (subCategory == ItemSubCategoryType.TORSO) {

                    Item nextItemBase = null;

                    // For torso, the cyclic choice is replaced by the current torso's partner: ids
                    // 12, 1001 and 1002 map to 13, 1011 and 1012, and each of those maps back.
                    if (_categorizedItems[currItemIdx].uniqueId == 12) {
                        nextItemBase = _inventoryModel.GetItemById(13);
                    } else if (_categorizedItems[currItemIdx].uniqueId == 1001) {
                        nextItemBase = _inventoryModel.GetItemById(1011);
                    } else if (_categorizedItems[currItemIdx].uniqueId == 1002) {
                        nextItemBase = _inventoryModel.GetItemById(1012);
                    } else if (_categorizedItems[currItemIdx].uniqueId == 13) {
                        nextItemBase = _inventoryModel.GetItemById(12);
                    } else if (_categorizedItems[currItemIdx].uniqueId == 1011) {
                        nextItemBase = _inventoryModel.GetItemById(1001);
                    } else if (_categorizedItems[currItemIdx].uniqueId == 1012) {
                        nextItemBase = _inventoryModel.GetItemById(1002);
                    }

                    nextItemIdx = _categorizedItems.IndexOf(nextItemBase);
                }

                // The event carries the rider owner, the id being replaced and the id to equip.
                Dispatcher.Dispatch(new InventoryEvent(
                    InventoryEvent.EQUIP_ITEM,
                    InventoryModel.RIDER_OWNER_ID,
                    _categorizedItems[currItemIdx].uniqueId,
                    _categorizedItems[nextItemIdx].uniqueId
                ));

                if (subCategory == ItemSubCategoryType.SKIN) {
                    // The equipped torso stays in its group and moves to the member that matches
                    // the new skin.
                    Item equippedTorso = GetEquippedItem(ItemSubCategoryType.TORSO);
                    Item nextTorso = GetTorso(equippedTorso.uniqueId, _categorizedItems[nextItemIdx].uniqueId);
                    int equippedTorsoItemIdx = _categorizedItems2.IndexOf(equippedTorso);
                    int nextTorsoItemIdx = _categorizedItems2.IndexOf(nextTorso);

                    Dispatcher.Dispatch(new InventoryEvent(
                        InventoryEvent.EQUIP_ITEM,
                        InventoryModel.RIDER_OWNER_ID,
                        _categorizedItems2[equippedTorsoItemIdx].uniqueId,
                        _categorizedItems2[nextTorsoItemIdx].uniqueId
                    ));
                }
            }
        }

        // Model callbacks.
        private void OnItemEquipped(Tuple<uint, uint> itemWithOwner) {
        }

        /// <summary>
        /// Unbinds itself so the binding made by a click is removed when it fires, then lifts the
        /// selection block set in OnItemChanged.
        /// </summary>
        private void OnRiderCustomized(CustomizationOwner owner) {
            _customizationModel.riderCustomized.Unbind(OnRiderCustomized);
            Dispatcher.Dispatch(new MVCEvent(InventoryEvent.ENABLE_ITEM_SELECTION));
        }

        // Non-public methods.
        private Item GetTorso(uint equippedTorsoId, uint skinItemId) {
            // Torsos form two groups, 12/1001/1002 and 13/1011/1012; the equipped torso picks the
            // group, and skin id 8, 9 or 10 picks the first, second or third member. For example,
            // torso 1011 with skin 10 gives 1012. Any other pair returns null.
            if (equippedTorsoId == 12 || equippedTorsoId == 1001 || equippedTorsoId == 1002) {
                if (skinItemId == 8)
                    return _inventoryModel.GetItemById(12);  
                else if (skinItemId == 9)
                    return _inventoryModel.GetItemById(1001);  
                else if (skinItemId == 10)   
                    return _inventoryModel.GetItemById(1002);  
            } else if (equippedTorsoId == 13 || equippedTorsoId == 1011 || equippedTorsoId == 1012) {
                if (skinItemId == 8)
                    return _inventoryModel.GetItemById(13);
                else if (skinItemId == 9)
                    return _inventoryModel.GetItemById(1011);
                else if (skinItemId == 10)
                    return _inventoryModel.GetItemById(1012);
            }
            
            return null;
        }
        
        /// <summary>
        /// Returns the first rider item whose subcategory matches the parameter (which hides the
        /// field of the same name), or null when none is equipped.
        /// </summary>
        private Item GetEquippedItem(ItemSubCategoryType subCategory) {
            List<Item> equippedItems = _inventoryModel.GetEquippedItems(InventoryModel.RIDER_OWNER_ID);

            for (int i = 0; i < equippedItems.Count; ++i)
                if (equippedItems[i].subCategory == subCategory)
                    return equippedItems[i];

            return null;
        }
    }
}
