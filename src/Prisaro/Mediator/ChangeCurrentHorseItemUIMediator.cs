/*
 * Cycles the item that the current horse wears in one subcategory through the player's owned items
 * of that subcategory, and shows one colour swatch button for each colour variant of the equipped
 * item. ModelsReady caches the owned items, binds to the inventory events and builds the swatches.
 * OnItemChanged and OnVariantSelected dispatch unequip and equip events, disable item selection,
 * and bind a one-shot horseCustomized handler that enables it again. OnItemEquipped rebuilds the
 * swatches when an item of this subcategory reaches the current horse. OnItemSelectionLocked sets
 * the interactable state of the main button and of every swatch.
 */
using System.Collections.Generic;

using Ownion.Event;
using Ownion.Mediator;

using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;

using UnityEngine;
using UnityEngine.UI;

using Avocadow.Type;
using Prisaro.Model.Customization;
using Prisaro.Type.Customization;


namespace Prisaro.Mediator
{
    [RequireComponent(typeof(Button))]
    [AddComponentMenu( "Scripts/Prisaro/Mediator/UI/ChangeCurrentHorseItemUIMediator" )]
    public class ChangeCurrentHorseItemUIMediator : AbstractMediator
    {
        /// <summary>
        /// Subcategory this button cycles; GetVariantCategoryType() on it gives the subcategory
        /// where the chosen colour variant is equipped.
        /// </summary>
        [SerializeField]
        public ItemSubCategoryType subCategory;
        /// <summary>
        /// Parent of the generated swatch buttons; when null, UpdateVariants does nothing and
        /// returns false.
        /// </summary>
        [SerializeField]
        public GameObject variantRootGO;

        //--------------------------------------------
        private CustomizationModel _customizationModel;
        private HorsesModel _horsesModel;
        private InventoryModel _inventoryModel;
        /// <summary>
        /// Owned items of subCategory, captured once in ModelsReady; their order is the cycling
        /// order.
        /// </summary>
        private List<Item> _categorizedItems;
        private Button _button;
        /// <summary>
        /// Swatch buttons keyed by the uniqueId of the item they were built for; lists are cleared
        /// but keys are never removed, so lists for earlier items stay here and the null check in
        /// OnItemSelectionLocked skips their destroyed buttons.
        /// </summary>
        private Dictionary<uint, List<Button> > _colorVariantButtons = new Dictionary<uint, List<Button>>();


        //--------------------------------------------
        public override void Initialize()
        {
            _customizationModel = WaitModel<CustomizationModel>();
            _horsesModel = WaitModel<HorsesModel>();
            _inventoryModel = WaitModel<InventoryModel>();
            _button = GetComponent<Button>();
        }

        /// <summary>
        /// Each handler is unbound only if bound, because the horseCustomized handlers stay bound
        /// only while a customization is pending.
        /// </summary>
        public override void Destroy()
        {
            if( _customizationModel != null )
            {
                if( _customizationModel.horseCustomized.HasCallback( OnHorseCustomized ) )
                {
                    _customizationModel.horseCustomized.Unbind( OnHorseCustomized );
                }

                if( _customizationModel.horseCustomized.HasCallback( OnHorseVariantCustomized ) )
                {
                    _customizationModel.horseCustomized.Unbind( OnHorseVariantCustomized );
                }
            }

            if( _inventoryModel != null )
            {
                if( _inventoryModel.itemEquipped.HasCallback( OnItemEquipped ) )
                {
                    _inventoryModel.itemEquipped.Unbind( OnItemEquipped );
                }

                if( _inventoryModel.itemSelectionLocked.HasCallback( OnItemSelectionLocked ) )
                {
                    _inventoryModel.itemSelectionLocked.Unbind( OnItemSelectionLocked );
                }
            }
        }

        //--------------------------------------------
        public override void ModelsReady()
        {
            // Resolves each owned item id to its Item, keeping the order the inventory model
            // returns.
            var itemIds = _inventoryModel.GetPlayerItemIdsByItemSubCategoryType(subCategory);
            _categorizedItems = new List<Item>();
            for (var i = 0 ; i < itemIds.Count ; ++i)
            {
                _categorizedItems.Add(_inventoryModel.GetItemById(itemIds[i]));
            }
            // With zero or one owned item there is nothing to switch to, so the button starts
            // non-interactable.
            _button.interactable = IsButtonInteractable();

            _inventoryModel.itemEquipped.Bind( OnItemEquipped );
            _inventoryModel.itemSelectionLocked.Bind( OnItemSelectionLocked );
            Item equippedItem = GetEquippedItem(subCategory);
            UpdateVariants( equippedItem );
        }

        /// <summary>
        /// True only for two or more items; with exactly one, cycling would select the same item
        /// again.
        /// </summary>
        private bool IsButtonInteractable()
        {
            return _categorizedItems.Count > 1;
        }

        //--------------------------------------------
        public void OnItemChanged()
        {
            // Selection stays disabled until the next horseCustomized reaches OnHorseCustomized,
            // which enables it again.
            Dispatcher.Dispatch( new MVCEvent( InventoryEvent.DISABLE_ITEM_SELECTION ) );
            _customizationModel.horseCustomized.Bind( OnHorseCustomized );

            Item equippedItem = GetEquippedItem(subCategory);
            // Stays -1 when the equipped item is not in the cached list; the wrap below then gives
            // index 0.
            var equippedItemIndex = -1;
            
            for(var i = 0 ; i < _categorizedItems.Count ; ++i)
            {
                if(_categorizedItems[i].CompareTo(equippedItem) == 0)
                {
                    equippedItemIndex = i;
                    break;
                }
            }

            // Wraps to the first item, e.g. with 3 items an equipped index of 2 gives 3 >= 3, so
            // 0, and index 0 gives 1.
            var nextItemIndex = equippedItemIndex + 1 >= _categorizedItems.Count ? 0 : equippedItemIndex + 1;
            var toUnequipColorVariant = false;
            Item equippedVariantItem = null;
            // The equipped colour variant is examined only when the current item has variants.
            if( equippedItem.colorVariants != null && equippedItem.colorVariants.Count > 0 )
            {
                equippedVariantItem = GetEquippedItem(subCategory.GetVariantCategoryType());
				if( equippedVariantItem != null )
				{
					Item nextItem = _categorizedItems[nextItemIndex];
					if( nextItem.colorVariants != null && nextItem.colorVariants.Count > 0 )
					{
						// The current variant is kept only if it equals the next item's first
						// variant; if the next item has another first variant, or has no variants
						// (else branch), it is unequipped.
						if( nextItem.colorVariants[0].itemId != equippedVariantItem.uniqueId )
						{
							toUnequipColorVariant = true;
						}
					}
					else
					{
						toUnequipColorVariant = true;
					}
				}
            }
            
            if( toUnequipColorVariant )
            {
                // Unequip is dispatched before EQUIP_ITEM, so the old variant is removed before
                // the new item goes on.
                Dispatcher.Dispatch( new InventoryEvent( InventoryEvent.UNEQUIP_ITEM, _horsesModel.currentHorseId, equippedVariantItem.uniqueId ));
            }
            
            // EQUIP_ITEM carries both the currently equipped uniqueId and the next one.
            Dispatcher.Dispatch( new InventoryEvent( InventoryEvent.EQUIP_ITEM, _horsesModel.currentHorseId, _categorizedItems[equippedItemIndex].uniqueId, _categorizedItems[nextItemIndex].uniqueId ));
        }
        
        //--------------------------------------------
        private void OnItemEquipped( Tuple<uint, uint> itemWithOwner )
        {
            // v0 is compared with the current horse id and v1 is looked up as an item id; events
            // for other horses or subcategories are ignored.
            if(itemWithOwner.v0 == _horsesModel.currentHorseId)
            {
				Item item = _inventoryModel.GetItemById(itemWithOwner.v1);
				if( item.subCategory == subCategory )
				{
					UpdateVariants(item);
				}
            }
        }

        //--------------------------------------------
        private void OnItemSelectionLocked( bool isSelectionLocked )
        {
            // A lock always disables the main button; an unlock restores the two-or-more-items
            // rule.
            _button.interactable = !isSelectionLocked ? IsButtonInteractable() : false;

            // Walks the lists of every item key, not only the current item's.
            foreach( KeyValuePair<uint, List<Button> > kv in _colorVariantButtons )
            {
                for( var i = 0; i < kv.Value.Count; ++i )
                {
                    if( kv.Value[i] != null )
                    {
                        kv.Value[i].interactable = !isSelectionLocked;
                    }
                }
            }
        }

        //--------------------------------------------
        private void OnHorseCustomized( CustomizationOwner owner )
        {
            // Unbinds itself, so only the first horseCustomized after a dispatch enables selection
            // again.
            _customizationModel.horseCustomized.Unbind( OnHorseCustomized );
            Dispatcher.Dispatch( new MVCEvent( InventoryEvent.ENABLE_ITEM_SELECTION ) );
        }

        //--------------------------------------------
        private void OnHorseVariantCustomized( CustomizationOwner owner )
        {
            // Same one-shot pattern for variant changes, kept as a separate handler so each flow
            // binds and unbinds its own callback.
            _customizationModel.horseCustomized.Unbind( OnHorseVariantCustomized );
            Dispatcher.Dispatch( new MVCEvent( InventoryEvent.ENABLE_ITEM_SELECTION ) );
        }

        //--------------------------------------------
        private bool UpdateVariants( Item equippedItem )
        {
            // Returns true only when it dispatched EQUIP_VARIANT for a default variant.
            if( variantRootGO != null )
            {
                Button btn = null;
                // Removes every existing swatch and its click listeners before new ones are built.
                foreach( Transform child in variantRootGO.transform )
                {
                    btn = child.GetComponent<Button>();
                    btn.onClick.RemoveAllListeners();
                    Destroy( child.gameObject );
                }

                // Only the list for the newly equipped item is emptied here.
                if( _colorVariantButtons.ContainsKey( equippedItem.uniqueId ) )
                {
                    _colorVariantButtons[equippedItem.uniqueId].Clear();
                }

                if( equippedItem.colorVariants != null && equippedItem.colorVariants.Count > 0 )
                {
                    btn = null;
                    for( var i = 0; i < equippedItem.colorVariants.Count; ++i )
                    {
                        // Each swatch is a new GameObject with an Image tinted to the variant
                        // colour and a Button.
                        GameObject variantGO = new GameObject();
                        variantGO.name = "variant_" + equippedItem.colorVariants[i].itemId;

                        variantGO.AddComponent<CanvasRenderer>();
                        Image image = variantGO.AddComponent<Image>();
                        image.color = equippedItem.colorVariants[i].color;

                        // Copied into a local variable so each lambda captures its own id;
                        // capturing the loop variable i would share one value across all swatches.
                        var colorVariantId = equippedItem.colorVariants[i].itemId;
                        btn = variantGO.AddComponent<Button>();
                        btn.onClick.AddListener( () =>
                                                    {
                                                        OnVariantSelected( colorVariantId );
                                                    } );

                        variantGO.transform.SetParent( variantRootGO.transform );

                        if( !_colorVariantButtons.ContainsKey( equippedItem.uniqueId ) )
                        {
                            _colorVariantButtons.Add( equippedItem.uniqueId, new List<Button>() );
                        }

                        _colorVariantButtons[equippedItem.uniqueId].Add( btn );
                    }

                    // When no variant is equipped yet, the first variant is equipped automatically
                    // and selection is locked until horseCustomized fires.
                    var equippedColorVariant = GetEquippedItem( equippedItem.subCategory.GetVariantCategoryType() );
					if( equippedColorVariant == null )
                    {
                        Dispatcher.Dispatch( new MVCEvent( InventoryEvent.DISABLE_ITEM_SELECTION ) );
                        _customizationModel.horseCustomized.Bind( OnHorseVariantCustomized );
                        // Passes 0 in the slot where EQUIP_ITEM passes the previously equipped id.
                        Dispatcher.Dispatch( new InventoryEvent( InventoryEvent.EQUIP_VARIANT, _horsesModel.currentHorseId, 0, equippedItem.colorVariants[0].itemId ) );
                        return true;
                    }
                }
            }

            return false;
        }

        //--------------------------------------------
        private void OnVariantSelected( uint nextColorVariantId )
        {
            Item equippedItem = GetEquippedItem( subCategory );
            Item equippedColorVariant = GetEquippedItem( subCategory.GetVariantCategoryType() );
            // Clicking the swatch that is already equipped does nothing.
            if( equippedColorVariant.uniqueId != nextColorVariantId )
            {
                Dispatcher.Dispatch( new MVCEvent( InventoryEvent.DISABLE_ITEM_SELECTION ) );
                _customizationModel.horseCustomized.Bind( OnHorseVariantCustomized );

                // The old variant is unequipped before the new one is equipped, both for the
                // current horse.
                Dispatcher.Dispatch( new InventoryEvent( InventoryEvent.UNEQUIP_ITEM, _horsesModel.currentHorseId, equippedColorVariant.uniqueId) );
                Dispatcher.Dispatch( new InventoryEvent( InventoryEvent.EQUIP_VARIANT, _horsesModel.currentHorseId, 0, System.Convert.ToUInt32(nextColorVariantId) ) );
            }
        }

        //--------------------------------------------
        private Item GetEquippedItem( ItemSubCategoryType subCategory )
        {
            // Returns the first equipped item of the current horse in the given subcategory, or
            // null if there is none.
            var items = _inventoryModel.GetEquippedItems(_horsesModel.currentHorseId);
            for( var i = 0; i < items.Count; ++i )
            {
                if( items[i].subCategory == subCategory )
                {
                    return items[i];
                }
            }

            return null;
        }
    }
}
