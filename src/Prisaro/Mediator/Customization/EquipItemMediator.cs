using System.Collections.Generic;
using Avocadow.Type;
using Prisaro.Event;
using Prisaro.Helper;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Ownion.Event;
using Ownion.Mediator;

namespace Prisaro.Mediator.Customization
{
    public class EquipItemMediator : AbstractMediator
    {
        private ApplicationModel _applicationModel;
        private HorsesModel _horsesModel;
        private InventoryModel _inventoryModel;

        private ItemSubCategoryType _category;
        private bool _modelsAreReady;

        public override void Initialize()
        {
            _applicationModel = GetModel<ApplicationModel>();
            _horsesModel = WaitModel<HorsesModel>();
            _inventoryModel = WaitModel<InventoryModel>();
        }

        public override void ModelsReady()
        {
            _modelsAreReady = true;
        }

        public void EquipItem(uint itemId)
        {
            if (!_modelsAreReady) return;

            // Récupère l'item à équiper
            Item itemToEquip = _inventoryModel.GetItemById(itemId);
            _category = itemToEquip.subCategory;

            Item equippedItem = GetEquippedItem(_category);

            // Si l'item est déjà équipé, il est simplement sélectionné
            if (itemToEquip.CompareTo(equippedItem) == 0)
            {
                Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.SELECT_ITEM, _applicationModel.applicationState,
                    new IdentifierWrapper(itemId), false));
                return;
            }

            // Désactive la sélection le temps des manipulations d'équipement
            Dispatcher.Dispatch(new MVCEvent(InventoryEvent.DISABLE_ITEM_SELECTION));
            // Ecoute du fait que l'item ait bien été équipé
            if (!_inventoryModel.itemEquipped.HasCallback(OnItemEquipped))
                _inventoryModel.itemEquipped.Bind(OnItemEquipped);

            
            bool needEquipVariant = false;
            Item equippedVariantItem = null;
            if (equippedItem.colorVariants != null && equippedItem.colorVariants.Count > 0)
            {
                equippedVariantItem =
                    GetEquippedItem(ItemSubCategoryTypeHelper.GetVariantCategoryType(_category));
                if (equippedVariantItem == null)
                {
                    // Aucune variante équipée : rien à déséquiper
                }
                else if (itemToEquip.colorVariants != null && itemToEquip.colorVariants.Count > 0)
                {
                    // Si l'item à équiper a la même couleur de variante que celle équipée d'avant
                    // pas besoin de reselectionner la variante
                    // mais si c'est différent, il faudra bien réequiper la variante
                    if (itemToEquip.colorVariants[0].itemId != equippedVariantItem.uniqueId)
                    {
                        needEquipVariant = true;
                    }
                }
                else
                {
                    needEquipVariant = true;

                    Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.FREE_VARIANT,
                        ItemSubCategoryTypeHelper.RIDER_SUBCATEGORIES.Contains(equippedItem.subCategory) ? InventoryModel.RIDER_OWNER_ID : _horsesModel.currentPaddockHorseId,
                        equippedVariantItem.uniqueId));
                }
            }

            // S'il faut déséquiper la variante
            if (needEquipVariant)
            {
                Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.UNEQUIP_ITEM,
                    ItemSubCategoryTypeHelper.RIDER_SUBCATEGORIES.Contains(equippedVariantItem.subCategory) ? InventoryModel.RIDER_OWNER_ID : _horsesModel.currentPaddockHorseId,
                    equippedVariantItem.uniqueId));
            }

            // envoi la demande d'équipement de l'item
            Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.EQUIP_ITEM,
                ItemSubCategoryTypeHelper.RIDER_SUBCATEGORIES.Contains(equippedItem.subCategory) ? InventoryModel.RIDER_OWNER_ID : _horsesModel.currentPaddockHorseId,
                equippedItem.uniqueId,
                itemToEquip.uniqueId));
        }

        private void OnItemEquipped(Tuple<uint, uint> t)
        {
            _inventoryModel.itemEquipped.Unbind(OnItemEquipped);
            Item equippedItem = _inventoryModel.GetItemById(t.v1);

            // Si l'équipement était celui de la catégorie attendue
            if (equippedItem.subCategory == _category)
            {
                // Si l'item peut avoir des variantes et qu'aucune variante n'est équipée
                if (!UpdateVariants(equippedItem))
                {
                    // Ré-active la sélection
                    Dispatcher.Dispatch(new MVCEvent(InventoryEvent.ENABLE_ITEM_SELECTION));
                }
            }
            // Sinon si l'équipement est un équipement de variante
            else if (equippedItem.subCategory ==
                ItemSubCategoryTypeHelper.GetVariantCategoryType(_category))
            {
                // Ré-active la sélection
                Dispatcher.Dispatch(new MVCEvent(InventoryEvent.ENABLE_ITEM_SELECTION));
            }
        }

        private bool UpdateVariants(Item equippedItem)
        {
            if (equippedItem.colorVariants != null && equippedItem.colorVariants.Count > 0)
            {
                Item equippedVariant = GetEquippedItem(
                    ItemSubCategoryTypeHelper.GetVariantCategoryType(equippedItem.subCategory));
                // Si aucune variante n'est équipée
                if (equippedVariant == null)
                {
                    _inventoryModel.itemEquipped.Bind(OnItemEquipped);
                    Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.EQUIP_VARIANT,
                        ItemSubCategoryTypeHelper.RIDER_SUBCATEGORIES.Contains(equippedItem.subCategory) ? InventoryModel.RIDER_OWNER_ID : _horsesModel.currentPaddockHorseId, 0,
                        equippedItem.colorVariants[0].itemId));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Retourne l'item équipé dans une sous catégorie d'item donnée si elle existe.
        /// </summary>
        /// <param name="subCategory">La sous catégorie d'item à récupérer.</param>
        /// <returns>L'item équipé de la sous catégorie.</returns>
        private Item GetEquippedItem(ItemSubCategoryType subCategory)
        {
            List<Item> equippedItems = null;
            if (ItemSubCategoryTypeHelper.RIDER_SUBCATEGORIES.IndexOf(subCategory) != -1)
            {
                equippedItems = _inventoryModel.GetEquippedItems(InventoryModel.RIDER_OWNER_ID);
            }
            else
            {
                equippedItems = _inventoryModel.GetEquippedItems(_horsesModel.currentPaddockHorseId);
            }
            for (int i = 0; i < equippedItems.Count; i++)
            {
                if (equippedItems[i].subCategory == subCategory)
                {
                    return equippedItems[i];
                }
            }
            return null;
        }
    }
}
