/*
 * Shows one color swatch toggle per color variant of the selected inventory item and lets the
 * player switch between variants. Callbacks are bound on ModelsReady and again on each OnEnable,
 * and are removed on disable and destroy. Which UI state events are followed depends on whether
 * the application is in customization, the gift box or the store. Item selection, equipping and
 * state changes rebuild or hide the toggles through UpdateToggles and HideToggles. Picking a
 * swatch disables the toggles and item selection, dispatches an equip, unequip or preview
 * selection event, and waits for a horse or rider customization callback to re-enable them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using Avocadow.Type;
using Prisaro.Event;
using Prisaro.Helper;
using Prisaro.Interface;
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
    [RequireComponent(typeof(ToggleGroup))]
    public class ColorVariantUIMediator : AbstractMediator {
        private ApplicationModel _applicationModel;
        private CustomizationModel _customizationModel;
        /// <summary>
        /// Either the visiting paddock model or the player's horses model, chosen in Initialize;
        /// used to find the current paddock horse as the owner of horse items.
        /// </summary>
        private IHorseModel _horsesModel;
        private InventoryModel _inventoryModel;
        private InventoryUIModel _inventoryUIModel;
        private PreviewModel _previewModel;

        /// <summary>
        /// Swatch toggles found under this object, used in hierarchy order; toggle i shows
        /// colorVariants[i].
        /// </summary>
        private List<Toggle> _toggles = new List<Toggle>();
        private ToggleGroup _toggleGroup;
        /// <summary>
        /// Item whose variants are shown. It is kept when the newly selected item is itself a color
        /// variant, so picking a variant does not replace the item the swatches belong to.
        /// </summary>
        private Item _itemSelected;
        /// <summary>
        /// Set by ModelsReady so that OnEnable binds only once the models can be used.
        /// </summary>
        private bool _isReady = false;

        /// <summary>
        /// Last seen UI states, compared so that repeated notifications of the same state do not
        /// hide the swatches.
        /// </summary>
        private InventoryUIMainState _lastMainState = InventoryUIMainState.CYCLIC_SHOP_TAB;
        private InventoryUISubState _lastSubState;
        
        // Mediator methods.
        public ColorVariantUIMediator() { }

        public override void Initialize() {
            _toggleGroup = GetComponent<ToggleGroup>();
            // Inactive children are included because all toggles start hidden and are activated
            // only when needed.
            _toggles = new List<Toggle>(GetComponentsInChildren<Toggle>(true));
            for (int i = 0; i < _toggles.Count; ++i)
                _toggles[i].group = _toggleGroup;

            HideToggles();

            _applicationModel = GetModel<ApplicationModel>();
            _customizationModel = WaitModel<CustomizationModel>();
            _inventoryModel = WaitModel<InventoryModel>();
            _inventoryUIModel = GetModel<InventoryUIModel>();
            _previewModel = GetModel<PreviewModel>();

            // A visiting paddock model takes precedence over the player's own horses when present.
            if (ModelExists<VisitingPaddockModel>()) {
                _horsesModel = WaitModel<VisitingPaddockModel>();
            } else {
                _horsesModel = WaitModel<HorsesModel>();
            }
        }

        public override void Destroy() {
            UnbindCallbacks();
        }

        public override void ModelsReady() {
            _isReady = true;
            BindCallbacks();
        }

        public void OnEnable() {
            if(_isReady) {
                // OnDisable unbinds everything, so rebinding on enable, together with the
                // immediate refresh in BindCallbacks, brings the swatches up to date with changes
                // made while the object was inactive.
                BindCallbacks();
            }
        }

        public void OnDisable() {
            UnbindCallbacks();
        }

        private void BindCallbacks() {
            // Only the state events for the current application state are bound; in other states
            // the swatches are driven by inventory events alone.
            if (_applicationModel != null && _inventoryUIModel != null) {
                switch (_applicationModel.applicationState) {
                    case ApplicationState.CUSTOMIZATION:
                    case ApplicationState.FIRST_CUSTOMIZATION:
                        _inventoryUIModel.inventoryMainStateChanged.Bind(OnMainStateChanged);
                        _inventoryUIModel.inventorySubStateChanged.Bind(OnSubStateChanged);
                        break;
                    case ApplicationState.GIFT_BOX:
                        _inventoryUIModel.giftBoxMainStateChanged.Bind(OnMainStateChanged);
                        _inventoryUIModel.giftBoxSubStateChanged.Bind(OnSubStateChanged);
                        break;
                    case ApplicationState.STORE:
                        _inventoryUIModel.storeMainStateChanged.Bind(OnMainStateChanged);
                        _inventoryUIModel.storeSubStateChanged.Bind(OnSubStateChanged);
                        break;
                }
            }

            if (_inventoryModel != null) {
                // Guarded because BindCallbacks runs on ModelsReady and on every enable.
                if (!_inventoryModel.itemEquipped.HasCallback(OnItemEquipped)) {
                    _inventoryModel.itemEquipped.Bind(OnItemEquipped);
                }
                if (!_inventoryModel.itemSelected.HasCallback(OnSelectedItemChanged)) {
                    _inventoryModel.itemSelected.Bind(OnSelectedItemChanged);
                }

                // Refreshes the swatches right away from the current selection rather than waiting
                // for the next change.
                OnSelectedItemChanged(_inventoryModel.selectedItemIdWrapper);
            }

        }

        private void UnbindCallbacks() {
            // Removes every state event pair, whichever state bound it, and any pending
            // customization callback left by an unfinished variant change.
            if (_customizationModel != null) {
                if (_customizationModel.horseCustomized.HasCallback(OnColorVariantCustomized))
                    _customizationModel.horseCustomized.Unbind(OnColorVariantCustomized);
                if (_customizationModel.riderCustomized.HasCallback(OnColorVariantCustomized))
                    _customizationModel.riderCustomized.Unbind(OnColorVariantCustomized);
            }

            if (_inventoryModel != null) {
                if (_inventoryModel.itemEquipped.HasCallback(OnItemEquipped)) {
                    _inventoryModel.itemEquipped.Unbind(OnItemEquipped);
                }
                if (_inventoryModel.itemSelected.HasCallback(OnSelectedItemChanged)) {
                    _inventoryModel.itemSelected.Unbind(OnSelectedItemChanged);
                }
            }

            if (_inventoryUIModel != null) {
                if (_inventoryUIModel.inventoryMainStateChanged.HasCallback(OnMainStateChanged))
                    _inventoryUIModel.inventoryMainStateChanged.Unbind(OnMainStateChanged);
                if (_inventoryUIModel.inventorySubStateChanged.HasCallback(OnSubStateChanged))
                    _inventoryUIModel.inventorySubStateChanged.Unbind(OnSubStateChanged);

                if (_inventoryUIModel.giftBoxMainStateChanged.HasCallback(OnMainStateChanged))
                    _inventoryUIModel.giftBoxMainStateChanged.Unbind(OnMainStateChanged);
                if (_inventoryUIModel.giftBoxSubStateChanged.HasCallback(OnSubStateChanged))
                    _inventoryUIModel.giftBoxSubStateChanged.Unbind(OnSubStateChanged);

                if (_inventoryUIModel.storeMainStateChanged.HasCallback(OnMainStateChanged))
                    _inventoryUIModel.storeMainStateChanged.Unbind(OnMainStateChanged);
                if (_inventoryUIModel.storeSubStateChanged.HasCallback(OnSubStateChanged))
                    _inventoryUIModel.storeSubStateChanged.Unbind(OnSubStateChanged);
            }
        }

        // Model callbacks.
        private void OnMainStateChanged(InventoryUIMainState mainState) {
            // Hides the swatches only when the tab really changes; the new state is recorded
            // either way.
            if (mainState != _lastMainState) {
                HideToggles();
            }
            _lastMainState = mainState;
        }
        
        private void OnSubStateChanged(InventoryUISubState subState) {
            if (subState != _lastSubState) {
                HideToggles();
            }
            _lastSubState = subState;
        }
        
        /// <summary>
        /// v1 of the tuple is passed on as the item id.
        /// </summary>
        private void OnItemEquipped(Tuple<uint, uint> itemTuple) {
            UpdateToggles(new IdentifierWrapper(itemTuple.v1));
        }

        /// <summary>
        /// Records the current UI states first, so the next state notification is compared against
        /// the tab the selection came from.
        /// </summary>
        private void OnSelectedItemChanged(IdentifierWrapper itemIdWrapper) {
            _lastMainState = _inventoryUIModel.inventoryMainState;
            _lastSubState = _inventoryUIModel.inventorySubState;
            UpdateToggles(itemIdWrapper);
        }

        private void OnColorVariantUpdated(IdentifierWrapper itemIdWrapper) {
            if (itemIdWrapper.isValid) {
                UpdateToggles(itemIdWrapper);
            }
        }

        // Non-public methods.
        private void UpdateToggles(IdentifierWrapper itemIdWrapper) {
            // Every rebuild starts from hidden toggles with no listeners; an invalid id also
            // clears the selected item.
            HideToggles();
            if (!itemIdWrapper.isValid) {
                _itemSelected = null;
                return;
            }

            Item item = _inventoryModel.GetItemById(itemIdWrapper.id);
            // Items in a horse or rider color variant subcategory do not replace _itemSelected, so
            // the swatches stay built for the earlier item.
            if (!ItemSubCategoryTypeHelper.HORSE_COLOR_VARIANT_SUBCATEGORIES.Contains(item.subCategory)
                && !ItemSubCategoryTypeHelper.RIDER_COLOR_VARIANT_SUBCATEGORIES.Contains(item.subCategory)
            ) {
                _itemSelected = item;
            }

            if (_itemSelected != null) {
                if (_itemSelected.colorVariants != null) {
                    // Shows at most as many swatches as there are toggles, and none unless there
                    // are at least two; for example five toggles and three variants show three,
                    // while a single variant shows none.
                    int size = Mathf.Min(_toggles.Count, _itemSelected.colorVariants.Count);
                    if (size > 1) {
                        ItemSubCategoryType variantSubCategoryType = ItemSubCategoryTypeHelper.GetVariantCategoryType(_itemSelected.subCategory);
                        bool isRider = ItemSubCategoryTypeHelper.RIDER_SUBCATEGORIES.Contains(_itemSelected.subCategory);
                        Item equippedItem = null;
                        // In the store and gift box, the previewed item of the variant subcategory
                        // takes precedence over the one actually equipped.
                        if (_applicationModel.applicationState
                                == ApplicationState.STORE
                            || _applicationModel.applicationState
                                == ApplicationState.GIFT_BOX
                        ) {
                            IdentifierWrapper previewedItemIdWrapper
                                = _previewModel.GetPreviewedItemId(
                                    _applicationModel.applicationState,
                                    _itemSelected.mainCategory,
                                    variantSubCategoryType
                                );
                            if (previewedItemIdWrapper.isValid) {
                                equippedItem = _inventoryModel.GetItemById(previewedItemIdWrapper.id);
                            }
                        }
                        if (equippedItem == null) {
                            // Falls back to what the rider, or the current paddock horse for horse
                            // items, has equipped in the variant subcategory; if neither yields an
                            // item, no swatch is shown.
                            equippedItem = _inventoryModel.GetEquippedItemByItemSubCategoryType(
                                isRider ? InventoryModel.RIDER_OWNER_ID : _horsesModel.GetCurrentPaddockHorse().id,
                                variantSubCategoryType
                            );
                        }
                        if (equippedItem != null) {
                            // Stays 0 when no variant matches the equipped item, which marks the
                            // first swatch.
                            int selectedIdx = 0;
                            for (int i = 0; i < size; ++i) {
                                _toggleGroup.RegisterToggle(_toggles[i]);
                                _toggles[i].targetGraphic.color = _itemSelected.colorVariants[i].pickerColor;
                                if (equippedItem.uniqueId == _itemSelected.colorVariants[i].itemId) {
                                    selectedIdx = i;
                                }
                            }
                            
                            // The selected toggle is switched on before any listener is attached,
                            // so marking it does not trigger a variant change.
                            _toggles[selectedIdx].isOn = true;
                            _toggleGroup.NotifyToggleOn(_toggles[selectedIdx]);

                            for (int i = 0; i < size; ++i) {
                                if (i != selectedIdx) {
                                    // Copies the loop index because the lambda would otherwise
                                    // capture the shared loop variable and see its final value.
                                    int idx = i;
                                    // Only the other toggles get a listener; switching one of them
                                    // on starts a variant change.
                                    _toggles[i].onValueChanged.AddListener((bool a) => { 
                                        OnToggleValueChanged(idx); 
                                    });
                                }
                                _toggles[i].gameObject.SetActive(true);
                            }
                        }
                        
                    }
                }
            }
        }

        private void OnToggleValueChanged(int toggleIdx) {
            // Ignores the off event that the toggle group sends to the previously selected toggle.
            if (_toggles[toggleIdx].isOn) {
                OnVariantSelected(_itemSelected.colorVariants[toggleIdx].itemId);
            }
        }

        /// <summary>
        /// Locks the swatches and item selection until a customization callback arrives, binding to
        /// the rider or horse event that matches the item.
        /// </summary>
        private void OnVariantSelected(uint nextColorVariantId) { 
            EnableToggles(false);
            Dispatcher.Dispatch(new MVCEvent(InventoryEvent.DISABLE_ITEM_SELECTION));

            bool isRider = ItemSubCategoryTypeHelper.RIDER_SUBCATEGORIES.Contains(_itemSelected.subCategory);
            if (isRider) {
                _customizationModel.riderCustomized.Bind(OnColorVariantCustomized);
            } else {
                _customizationModel.horseCustomized.Bind(OnColorVariantCustomized);
            }

            Item equippedItem = null;
            ItemSubCategoryType variantSubCategoryType = ItemSubCategoryTypeHelper.GetVariantCategoryType(_itemSelected.subCategory);
            // Determines the currently equipped or previewed variant the same way UpdateToggles
            // does.
            uint ownerId = isRider ? InventoryModel.RIDER_OWNER_ID : _horsesModel.GetCurrentPaddockHorse().id;
            if (_applicationModel.applicationState == ApplicationState.STORE || _applicationModel.applicationState == ApplicationState.GIFT_BOX) {
                if (_previewModel != null) {
                    IdentifierWrapper previewedItemIdWrapper
                        = _previewModel.GetPreviewedItemId(_applicationModel.applicationState, _itemSelected.mainCategory, variantSubCategoryType);
                    if (previewedItemIdWrapper.isValid) {
                        equippedItem = _inventoryModel.GetItemById(previewedItemIdWrapper.id);
                    }
                }
            }
            if (equippedItem == null) {
                equippedItem = _inventoryModel.GetEquippedItemByItemSubCategoryType(ownerId, variantSubCategoryType);
            }

            // In customization the change is applied to the owner: the old variant is unequipped
            // when it differs, then the new one is equipped with 0 as the replaced id. In other
            // states only a preview selection is dispatched.
            if (_applicationModel.applicationState == ApplicationState.CUSTOMIZATION || _applicationModel.applicationState == ApplicationState.FIRST_CUSTOMIZATION) {
                if (equippedItem.uniqueId != nextColorVariantId) {
                    Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.UNEQUIP_ITEM, ownerId, equippedItem.uniqueId));
                }
                Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.EQUIP_VARIANT, ownerId, 0, nextColorVariantId));
            } else {
                if (equippedItem.uniqueId != nextColorVariantId) {
                    Dispatcher.Dispatch(new InventoryEvent(
                        InventoryEvent.SELECT_VARIANT,
                        _applicationModel.applicationState,
                        new IdentifierWrapper(nextColorVariantId),
                        false
                    ));
                } else {
                    // Selecting the variant already shown sends no event, so the lock is lifted
                    // directly.
                    OnColorVariantCustomized(null);
                }
            }
        }

        private void OnColorVariantCustomized(CustomizationOwner owner) {
            // Only one of the two events was bound, so both are checked before unbinding.
            if (_customizationModel.horseCustomized.HasCallback(OnColorVariantCustomized)) _customizationModel.horseCustomized.Unbind(OnColorVariantCustomized);
            if (_customizationModel.riderCustomized.HasCallback(OnColorVariantCustomized)) _customizationModel.riderCustomized.Unbind(OnColorVariantCustomized);
            EnableToggles(true);
            Dispatcher.Dispatch(new MVCEvent(InventoryEvent.ENABLE_ITEM_SELECTION));
        }

        private void EnableToggles(bool enabled) {
            for (int i = 0; i < _toggles.Count; ++i)
                _toggles[i].interactable = enabled;
        }

        private void HideToggles() {
            for (int i = 0; i < _toggles.Count; ++i) {
                // RemoveAllListeners drops the listeners added in UpdateToggles; listeners set up
                // in the inspector are not affected.
                _toggleGroup.UnregisterToggle(_toggles[i]);
                _toggles[i].onValueChanged.RemoveAllListeners();
                _toggles[i].gameObject.SetActive(false);
            }
        }
        
    }
}
