/*
 * Holds the item catalog and one player's inventory in memory and announces changes through
 * signals. Catalog data (items, packs, buyable horses) has to be loaded first, because player
 * items, equipment and removals look items up by id and several of these lookups throw on unknown
 * ids. Owned items are tracked three ways at once: a quantity per id, a set per main category and
 * a set per subcategory. AddItem and RemoveItem keep these three in step. Equipment maps each
 * owner, the rider id 0 or a horse id, to one item per subcategory, and removing the last copy of
 * an equipped item swaps in that subcategory's default. The list of not-yet-seen items is
 * persisted as a small JSON document in game preferences.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

using Ownion.Model;
using Prisaro.Constant;
using Prisaro.Core;
using Prisaro.Interface;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.Manager;
using Prisaro.Helper;
using Json.Parser;
using Avocadow.Type;
using Signal;

namespace Prisaro.Model
{
	public class InventoryModel : AbstractStateModel, IPlayerDataModel
	{
		// Asset bundle
		public static readonly string ITEM_ASSETBUNDLE_NAME = "game_info";
		public static readonly string ITEM_ASSETBUNDLE_MAIN_ASSET_NAME = "JSON/Items/Items";
		public static readonly string ITEM_THUMBNAILS_ASSETBUNDLE_NAME = "ItemThumbnailsAssetBundle";
		public static readonly string ITEM_THUMBNAILS_ASSETBUNDLE_MAIN_ASSET_NAME = "Maps/Items/ItemThumbnails";
		public static readonly string BUYABLE_HORSE_ASSET_NAME = "JSON/Items/Horses";
		public static readonly string ITEM_PACK_ASSET_NAME = "JSON/Items/Packs";
		/// <summary>
		/// Any owner id equal to this value is routed to the rider maps, so horse ids used as
		/// owners must differ from it.
		/// </summary>
		public static readonly uint RIDER_OWNER_ID = 0; // To identify items equipped on the rider
		public static readonly uint TIER_UPGRADE_ID = 1023; // Tier upgrade
		public static readonly uint NO_HAT_ID = 1; // No hat
		/// <summary>
		/// Preference key for the new-item ids; the stored JSON holds one array under
		/// ITEMS_NEW_STATES_ROOT.
		/// </summary>
		private static readonly string ITEMS_NEW_STATES_LOCAL_PROPERTY = "itemsNewStates";
		private static readonly string ITEMS_NEW_STATES_ROOT = "itemIds"; // This property is used to save local data about new items
		/// <summary>
		/// Used when an item's thumbnail slot is empty; see InitializeItems.
		/// </summary>
		private static readonly string DEFAULT_ITEM_THUMBNAIL = "Maps/Items/placeholder";

		// Events
		private Signal<List<uint>> _itemNewStateChanged = new Signal<List<uint>>();
		/// <summary>
		/// Fired with the live _newItems list after each save, not a copy, so listeners holding it
		/// see later changes.
		/// </summary>
		public Signal<List<uint>> itemNewStateChanged { get { return _itemNewStateChanged; } }

		private Signal<bool> _itemSelectionLocked = new Signal<bool>();
		public Signal<bool> itemSelectionLocked { get { return _itemSelectionLocked; } }

		private Signal<bool> _itemTradingLocked = new Signal<bool>();
		public Signal<bool> itemTradingLocked { get { return _itemTradingLocked; } }

		private Signal<Tuple<uint, uint>> _itemEquipped = new Signal<Tuple<uint, uint>>(); // First parameter is the owner (Horse or Rider) id and second is item id
		public Signal<Tuple<uint, uint>> itemEquipped { get { return _itemEquipped; } }

		private Signal<Tuple<uint, SourceType>> _itemAdded = new Signal<Tuple<uint, SourceType>>();
		public Signal<Tuple<uint, SourceType>> itemAdded { get { return _itemAdded; } }

		private Signal<uint> _itemRemoved = new Signal<uint>();
		public Signal<uint> itemRemoved { get { return _itemRemoved; } }

		private Signal<IdentifierWrapper> _itemSelected = new Signal<IdentifierWrapper>();
		public Signal<IdentifierWrapper> itemSelected { get { return _itemSelected; } }

		private Signal<Tuple<uint, uint>> _colorVariantFreed = new Signal<Tuple<uint, uint>>(); // First is the item id and second is the color variant
		public Signal<Tuple<uint, uint>> colorVariantFreed { get { return _colorVariantFreed; } }

		private Signal<int> _completeSetAdded = new Signal<int>();
		public Signal<int> completeSetAdded { get { return _completeSetAdded; } }

		private Signal<int> _setStarted = new Signal<int>();
		public Signal<int> setStarted { get { return _setStarted; } }

		private Signal<int> _setDeleted = new Signal<int>();
		public Signal<int> setDeleted { get { return _setDeleted; } }

		// Accessors
		public List<uint> newItems { get { return _newItems; } set { _newItems = value; } }
		public int countOfPackWaitingToBeConsumed { get { return _countOfPackWaitingToBeConsumed; } set { _countOfPackWaitingToBeConsumed = value; } }
		/// <summary>
		/// Setting either lock always fires its signal, even when the value doesn't change.
		/// </summary>
		public bool isItemSelectonLocked
		{
			get
			{
				return _isItemSelectonLocked;
			}
			set
			{
				_isItemSelectonLocked = value;
				_itemSelectionLocked.Execute(_isItemSelectonLocked);
			}
		}
		public bool isItemTradingLocked
		{
			get
			{
				return _isItemTradingLocked;
			}
			set
			{
				_isItemTradingLocked = value;
				_itemTradingLocked.Execute(_isItemTradingLocked);
			}
		}
		public IdentifierWrapper selectedItemIdWrapper
		{
			get
			{
				// Returns a fresh wrapper rather than the stored one, so a caller changing the
				// result doesn't change the selection.
				return _selectedItemIdWrapper.isValid ? new IdentifierWrapper(_selectedItemIdWrapper.id) : new IdentifierWrapper();
			}
			set
			{
				// Null is ignored. The signal fires only when validity flips or a valid id
				// changes. For example, stored invalid and a valid value with id 5 fires once, and
				// setting id 5 again fires nothing. Setting one invalid wrapper over another fires
				// nothing and keeps the stored id.
				if(value != null)
				{
					if(_selectedItemIdWrapper.isValid != value.isValid || (value.isValid && value.id != _selectedItemIdWrapper.id))
					{
						_selectedItemIdWrapper.isValid = value.isValid;
						_selectedItemIdWrapper.id = value.id;
						// Passes the stored instance, which later selections overwrite in place.
						_itemSelected.Execute(_selectedItemIdWrapper);
					}
				}
			}
		}
		/// <summary>
		/// Returns the live list held by the inventory; changes made through it change the model.
		/// </summary>
		public List<int> completeSets { get { return _playerInventory.completeSets; } }
		
		/// <summary>
		/// Owned-item state. An owned id is in itemQuantities and, by main category, in at most one
		/// of riderItems, horsesItems or consummableItems. When its subcategory is a rider or horse
		/// one, it is also in that subcategory's set.
		/// </summary>
		private class PlayerInventory
		{
			public HashSet<uint> riderItems = new HashSet<uint>(); // Rider items ids
			public Dictionary<ItemSubCategoryType, HashSet<uint>> riderItemsSortedByItemSubCategory = new Dictionary<ItemSubCategoryType, HashSet<uint>>(); // Rider items sorted by item subcategory
			public Dictionary<ItemSubCategoryType, uint> equippedRiderItems = new Dictionary<ItemSubCategoryType, uint>(); // Rider equipped items

			public HashSet<uint> consummableItems = new HashSet<uint>(); // Rider and horse consummable items

			public HashSet<uint> horsesItems = new HashSet<uint>(); // Horse items ids
			public Dictionary<ItemSubCategoryType, HashSet<uint>> horseItemsSortedByItemSubCategory = new Dictionary<ItemSubCategoryType, HashSet<uint>>(); // Horse items sorted by item subcategory
			/// <summary>
			/// Keyed by horse id, then subcategory; each subcategory holds one equipped item id.
			/// </summary>
			public Dictionary<uint, Dictionary<ItemSubCategoryType, uint>> equippedHorsesItems = new Dictionary<uint, Dictionary<ItemSubCategoryType, uint>>(); // Horses equipped items

			public Dictionary<uint, int> itemQuantities = new Dictionary<uint, int>(); // Ids of items owned and their quantity

			public List<int> completeSets = new List<int>();

			/// <summary>
			/// completeSets is left as is; only a new PlayerInventory or InitliazeCompleteSets
			/// replaces it.
			/// </summary>
			public void Clear()
			{
				riderItems.Clear();
				riderItemsSortedByItemSubCategory.Clear();
				equippedRiderItems.Clear();
				consummableItems.Clear();
				horsesItems.Clear();
				horseItemsSortedByItemSubCategory.Clear();
				equippedHorsesItems.Clear();
				itemQuantities.Clear();
			}
		}

		private Dictionary<uint, Item> _items = new Dictionary<uint, Item>(); // All items ids
		/// <summary>
		/// One default per subcategory; RemoveItem falls back to it when an equipped item's last
		/// copy is removed.
		/// </summary>
		private Dictionary<ItemSubCategoryType, uint> _defaultItemsSortedByItemSubCategory = new Dictionary<ItemSubCategoryType, uint>(); // Default items sorted by item subcategory
		private PlayerInventory _playerInventory = new PlayerInventory();
		private bool _isItemSelectonLocked;
		private bool _isItemTradingLocked;
		private IdentifierWrapper _selectedItemIdWrapper = new IdentifierWrapper();
		private List<uint> _newItems = new List<uint>();
		private Dictionary<uint, ItemPack> _itemPacks = new Dictionary<uint, ItemPack>();
		private Dictionary<uint, BuyableHorse> _buyableHorses = new Dictionary<uint, BuyableHorse>();
		private int _countOfPackWaitingToBeConsumed;

		public InventoryModel()
		{
		}
	    
		/// <summary>
		/// Disposes four signals and leaves catalog and inventory data in place; ResetGameData
		/// calls Clear after it to drop the data.
		/// </summary>
		public override void Reset()
		{
			_itemSelectionLocked.Dispose();
			_itemEquipped.Dispose ();
			_itemRemoved.Dispose ();
			_itemAdded.Dispose ();
		}

		/// <summary>
		/// Drops catalog and inventory but keeps packs, buyable horses, defaults and new-item ids,
		/// then marks the model NOT_INITIALIZED.
		/// </summary>
		public void Clear()
		{
			_items.Clear();
			_playerInventory.Clear();
			this.state = ModelState.NOT_INITIALIZED;
		}

		public override void Destroy()
		{
			this.state = ModelState.DESTROYED;
			_itemSelectionLocked.Dispose();
			_itemEquipped.Dispose();
			_itemAdded.Dispose();
			_itemRemoved.Dispose();
			_items.Clear();
			_playerInventory.Clear();
		}

		/// <summary>
		/// Returns null for ids not in the catalog. Callers such as AddItem and
		/// SetEquippedRiderItems use the result without a check, so their ids must be loaded first.
		/// </summary>
		public Item GetItemById(uint itemId)
		{
			return _items.ContainsKey(itemId) ? _items[itemId] : null;
		}

		/// <summary>
		/// Rebuilds the catalog from scratch. Dictionary.Add throws on a duplicate uniqueId, or on
		/// a second default item in the same subcategory.
		/// </summary>
		public void InitializeItems(List<Item> items)
		{
			_items.Clear();
			_defaultItemsSortedByItemSubCategory.Clear();

			Item item = null;
			for (int i = 0, l = items.Count; i < l; ++i)
			{
				item = items[i];

				// Item hasn't thumbnails
				if (item.thumbnailNames != null && item.thumbnailNames.Length == 2)
				{
					// Only two-slot arrays are patched. An empty first slot gets the placeholder.
					// An empty second slot copies the first for non-rider items and gets the
					// placeholder for rider items. For example, a horse item with two empty slots
					// ends with both set to the placeholder.
					if (string.IsNullOrEmpty (item.thumbnailNames [0])) {
						item.thumbnailNames [0] = DEFAULT_ITEM_THUMBNAIL;
					}

					if (string.IsNullOrEmpty (item.thumbnailNames [1])) {
						item.thumbnailNames [1] = item.mainCategory != ItemMainCategoryType.RIDER_ITEM ? item.thumbnailNames [0] : DEFAULT_ITEM_THUMBNAIL;
					}
				}

				_items.Add(item.uniqueId, item);

				if (item.defaultItem)
				{
					_defaultItemsSortedByItemSubCategory.Add(item.subCategory, item.uniqueId);
				}
			}
		}

		/// <summary>
		/// Rebuilds the category and subcategory sets from the given list. itemQuantities is not
		/// cleared here, so each listed quantity adds to any count already held; Clear or
		/// ResetGameData empties it first.
		/// </summary>
		public void InitializePlayerItems(List<PlayerItem> playerItems)
		{
			_playerInventory.consummableItems.Clear ();
			_playerInventory.horsesItems.Clear ();
			_playerInventory.horseItemsSortedByItemSubCategory.Clear ();
			_playerInventory.riderItems.Clear ();
			_playerInventory.riderItemsSortedByItemSubCategory.Clear();

			Item item = null;
			for (int i = 0, l = playerItems.Count; i < l; ++i)
			{
				// Every itemId must be in the catalog, since AddItem reads the item's fields
				// without a null check.
				item = GetItemById(playerItems [i].itemId);
				AddItem (item, playerItems[i].quantity);
			}

			// Signals fire only after the whole list is stored, so a listener reacting to the
			// first item already sees the full inventory. Each is sent with SourceType.NONE.
			for (int i = 0, l = playerItems.Count; i < l; ++i)
			{
				_itemAdded.Execute(new Tuple<uint, SourceType>(playerItems[i].itemId, SourceType.NONE));
			}
		}

		public void InitializeRiderItems(List<uint> equippedRiderItemIds)
		{
			SetEquippedRiderItems (equippedRiderItemIds);
		}
		
		/// <summary>
		/// Replaces the rider's equipment. Each id must be in the catalog, and two ids of the same
		/// subcategory make Add throw.
		/// </summary>
		private void SetEquippedRiderItems(List<uint> itemIds)
		{
			_playerInventory.equippedRiderItems.Clear();

			Item item = null;
			for (int i = 0, l = itemIds.Count; i < l; ++i)
			{
				item = GetItemById(itemIds[i]);
				_playerInventory.equippedRiderItems.Add(item.subCategory, item.uniqueId);
			}
		}

		/// <summary>
		/// Clears all horse equipment, then rebuilds it per horse. A horse absent from the argument
		/// ends up with no entry, and GetEquippedItemIds throws for it.
		/// </summary>
		public void InitializeHorsesItems(Dictionary<uint, List<uint>> equippedHorsesItemIds)
		{
			_playerInventory.equippedHorsesItems.Clear();

			foreach(KeyValuePair<uint, List<uint>> pair in equippedHorsesItemIds)
			{

				if(!_playerInventory.equippedHorsesItems.ContainsKey(pair.Key))
				{
					_playerInventory.equippedHorsesItems.Add (pair.Key, new Dictionary<ItemSubCategoryType, uint>());
				}
				SetEquippedHorsesItems(pair.Key, pair.Value);
			}

		}
		
		/// <summary>
		/// Stores the caller's list itself, so AddCompleteSet later appends to that same list.
		/// </summary>
		public void InitliazeCompleteSets(List<int> completeSets)
		{
			_playerInventory.completeSets = completeSets;
		}
		
		/// <summary>
		/// Creates the horse's map on first use and otherwise empties it, so itemIds fully replaces
		/// that horse's equipment. The same one-per-subcategory rule as the rider applies.
		/// </summary>
		public void SetEquippedHorsesItems(uint horseId, List<uint> itemIds)
		{
			if(!_playerInventory.equippedHorsesItems.ContainsKey(horseId))
			{
				_playerInventory.equippedHorsesItems.Add (horseId, new Dictionary<ItemSubCategoryType, uint>());
			} 
			else
			{
				_playerInventory.equippedHorsesItems[horseId].Clear();
			}

			Item item = null;
			for (int i = 0, l = itemIds.Count; i < l; ++i)
			{
				item = GetItemById(itemIds[i]);
				_playerInventory.equippedHorsesItems[horseId].Add(item.subCategory, item.uniqueId);
			}
		}

		/// <summary>
		/// Adds to the inventory and, if the id isn't already marked, marks it as new and persists
		/// the mark; then fires itemAdded with the source. For example, gaining a second copy of an
		/// unseen item keeps one entry in _newItems and skips the save.
		/// </summary>
		public void AddPlayerItem(uint itemId, SourceType itemSource = SourceType.NONE, int quantity = 1)
		{
			Item item = GetItemById(itemId);
			AddItem (item, quantity);

			if (!_newItems.Contains (itemId)) {
				_newItems.Add (itemId);
				SaveItemsNewStates ();
			}

			_itemAdded.Execute(new Tuple<uint, SourceType>(itemId, itemSource));
		}
		
		/// <summary>
		/// Starts the count at 0 on first gain; for example, adding quantity 2 to an item owned
		/// once gives 3. The sets ignore ids they already hold, so repeated adds leave them
		/// unchanged.
		/// </summary>
		private void AddItem(Item item, int quantity = 1)
		{
			if (!_playerInventory.itemQuantities.ContainsKey (item.uniqueId)) {
				_playerInventory.itemQuantities.Add (item.uniqueId, 0);
			}
			_playerInventory.itemQuantities [item.uniqueId] += quantity;

			if (item.mainCategory == ItemMainCategoryType.CONSUMABLE)
			{
				if (!_playerInventory.consummableItems.Contains (item.uniqueId)) {
					_playerInventory.consummableItems.Add (item.uniqueId);
				}
			} 
			else if (item.mainCategory == ItemMainCategoryType.HORSE_ITEM) 
			{
				if(!_playerInventory.horsesItems.Contains(item.uniqueId))
				{
					_playerInventory.horsesItems.Add(item.uniqueId);
				}
			} 
			else if (item.mainCategory == ItemMainCategoryType.RIDER_ITEM) 
			{
				if(!_playerInventory.riderItems.Contains(item.uniqueId))
				{
					_playerInventory.riderItems.Add(item.uniqueId);
				}
			}

			// Subcategory placement is independent of main category, and rider subcategories are
			// checked first. A subcategory in neither list is not indexed here.
			if(ItemSubCategoryTypeHelper.RIDER_SUBCATEGORIES.Contains(item.subCategory))
			{
				if (!_playerInventory.riderItemsSortedByItemSubCategory.ContainsKey (item.subCategory)) {
					_playerInventory.riderItemsSortedByItemSubCategory.Add (item.subCategory, new HashSet<uint> ());
				}
				_playerInventory.riderItemsSortedByItemSubCategory [item.subCategory].Add (item.uniqueId);
			} 
			else if (ItemSubCategoryTypeHelper.HORSE_SUBCATEGORIES.Contains(item.subCategory)) 
			{
				if (!_playerInventory.horseItemsSortedByItemSubCategory.ContainsKey (item.subCategory)) {
					_playerInventory.horseItemsSortedByItemSubCategory.Add (item.subCategory, new HashSet<uint> ());
				}
				_playerInventory.horseItemsSortedByItemSubCategory [item.subCategory].Add (item.uniqueId);
			}
		}

		/// <summary>
		/// Removes one copy, clears the new mark and saves only if the mark was set, then fires
		/// itemRemoved.
		/// </summary>
		public void RemovePlayerItem(uint itemId)
		{
			Item itemToRemove = GetItemById(itemId);
			RemoveItem(itemToRemove);

			if (_newItems.Contains (itemId)) {
				_newItems.Remove (itemId);
				SaveItemsNewStates ();
			}

			_itemRemoved.Execute(itemId);
		}

		/// <summary>
		/// Takes away one copy only. For example, count 3 becomes 2 and the sets stay. Count 1
		/// removes the id from the count map and the sets, and replaces it in equipment when a
		/// default exists. An id with no count also falls through to the set removal.
		/// </summary>
		private void RemoveItem(Item item)
		{
			bool decreaseQuantity = false;
			if (_playerInventory.itemQuantities.ContainsKey (item.uniqueId)) {
				if (_playerInventory.itemQuantities [item.uniqueId] == 1) {
					_playerInventory.itemQuantities.Remove (item.uniqueId);
				} else {
					_playerInventory.itemQuantities [item.uniqueId]--;
					decreaseQuantity = true;
				}
			}

			if(!decreaseQuantity)
			{
				// Emptied subcategory sets stay in their maps, so
				// GetPlayerItemIdsByItemSubCategoryType returns an empty list for them.
				if (_playerInventory.riderItemsSortedByItemSubCategory.ContainsKey (item.subCategory)) {
					_playerInventory.riderItemsSortedByItemSubCategory [item.subCategory].Remove (item.uniqueId);
				}
				if (_playerInventory.horseItemsSortedByItemSubCategory.ContainsKey (item.subCategory)) {
					_playerInventory.horseItemsSortedByItemSubCategory [item.subCategory].Remove (item.uniqueId);
				}

				if (item.mainCategory == ItemMainCategoryType.CONSUMABLE)
				{
					_playerInventory.consummableItems.Remove(item.uniqueId);
				} 
				else if (item.mainCategory == ItemMainCategoryType.HORSE_ITEM) 
				{
					_playerInventory.horsesItems.Remove(item.uniqueId);

					if(_defaultItemsSortedByItemSubCategory.ContainsKey(item.subCategory))
					{
						// Every horse wearing the item gets the subcategory default and an
						// itemEquipped signal. If the default has color variants, its first
						// variant is written under the matching variant subcategory and signalled
						// too.
						foreach(KeyValuePair<uint, Dictionary<ItemSubCategoryType, uint>> pair in _playerInventory.equippedHorsesItems)
						{
							if(pair.Value.ContainsKey(item.subCategory) && pair.Value[item.subCategory] == item.uniqueId)
							{
								Item defaultItem = GetItemById(_defaultItemsSortedByItemSubCategory[item.subCategory]);
								pair.Value[item.subCategory] = defaultItem.uniqueId;
	
								_itemEquipped.Execute(new Tuple<uint, uint>(pair.Key, defaultItem.uniqueId));

								// Default color variant
								if(defaultItem.colorVariants != null && defaultItem.colorVariants.Count > 0)
								{
									pair.Value[ItemSubCategoryTypeHelper.GetVariantCategoryType(item.subCategory)] = defaultItem.colorVariants[0].itemId;
									_itemEquipped.Execute(new Tuple<uint, uint>(pair.Key, defaultItem.colorVariants[0].itemId));
								}
							}
						}
					}
				} 
				else if (item.mainCategory == ItemMainCategoryType.RIDER_ITEM) 
				{
					_playerInventory.riderItems.Remove(item.uniqueId);

					// The rider is switched only when a default exists and the removed item is the
					// one worn in that subcategory; otherwise the equipment is left unchanged.
					if(_defaultItemsSortedByItemSubCategory.ContainsKey(item.subCategory) && _playerInventory.equippedRiderItems.ContainsKey(item.subCategory) && _playerInventory.equippedRiderItems[item.subCategory] == item.uniqueId)
					{
						Item defaultItem = GetItemById(_defaultItemsSortedByItemSubCategory[item.subCategory]);
						_playerInventory.equippedRiderItems[item.subCategory] = defaultItem.uniqueId;
						
						_itemEquipped.Execute(new Tuple<uint, uint>(RIDER_OWNER_ID, defaultItem.uniqueId));

						// Default color variant
						if(defaultItem.colorVariants != null && defaultItem.colorVariants.Count > 0)
						{
							_playerInventory.equippedRiderItems[ItemSubCategoryTypeHelper.GetVariantCategoryType(item.subCategory)] = defaultItem.colorVariants[0].itemId;
							_itemEquipped.Execute(new Tuple<uint, uint>(RIDER_OWNER_ID, defaultItem.colorVariants[0].itemId));
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends without a duplicate check and fires completeSetAdded with the id.
		/// </summary>
		public void AddCompleteSet(int id)
		{
			_playerInventory.completeSets.Add(id);
			_completeSetAdded.Execute(id);
		}

		public int GetItemQuantity(uint itemId)
		{
			return _playerInventory.itemQuantities.ContainsKey(itemId) ? _playerInventory.itemQuantities[itemId] : 0;
		}

		/// <summary>
		/// Returns a copy of the matching set; any other category gets an empty list.
		/// </summary>
		public List<uint> GetPlayerItemIdsByItemMainCategoryType(ItemMainCategoryType mainCategory)
		{
			List<uint> itemIds = new List<uint>();
			switch(mainCategory)
			{
				case ItemMainCategoryType.CONSUMABLE:
					itemIds = new List<uint>(_playerInventory.consummableItems);
					break;

				case ItemMainCategoryType.HORSE_ITEM:
					itemIds = new List<uint>(_playerInventory.horsesItems);
					break;

				case ItemMainCategoryType.RIDER_ITEM:
					itemIds = new List<uint>(_playerInventory.riderItems);
					break;
			}
			return itemIds;
		}

		/// <summary>
		/// The rider subcategory map is checked before the horse one, and the result is a copy.
		/// </summary>
		public List<uint> GetPlayerItemIdsByItemSubCategoryType(ItemSubCategoryType subCategory)
		{
			if (_playerInventory.riderItemsSortedByItemSubCategory.ContainsKey (subCategory)) {
				return new List<uint>(_playerInventory.riderItemsSortedByItemSubCategory[subCategory]);
			} else if (_playerInventory.horseItemsSortedByItemSubCategory.ContainsKey (subCategory)) {
				return new List<uint>(_playerInventory.horseItemsSortedByItemSubCategory[subCategory]);
			}
			return new List<uint>();
		}

		/// <summary>
		/// Each equipped id, variant ids included, must be in the catalog, since the indexer throws
		/// otherwise.
		/// </summary>
		public List<Item> GetEquippedItems(uint ownerId)
		{
			List<uint> itemIds = GetEquippedItemIds (ownerId);
			List<Item> equippedItems = new List<Item> ();
			for (int i = 0, l = itemIds.Count; i < l; ++i) {
				equippedItems.Add (_items [itemIds [i]]);
			}

			return equippedItems;
		}

		/// <summary>
		/// Owner 0 means the rider; any other id must have an equipment entry or the indexer
		/// throws. The order follows the dictionary's value order.
		/// </summary>
		public List<uint> GetEquippedItemIds(uint ownerId)
		{
			if (ownerId == RIDER_OWNER_ID) {
				return new List<uint> (_playerInventory.equippedRiderItems.Values);
			} 
			return new List<uint> (_playerInventory.equippedHorsesItems[ownerId].Values);
		}

		/// <summary>
		/// Unlike GetEquippedItemIds, returns null instead of throwing for an unknown horse or an
		/// empty subcategory.
		/// </summary>
		public Item GetEquippedItemByItemSubCategoryType(uint ownerId, ItemSubCategoryType subCategory)
		{
			if(ownerId == RIDER_OWNER_ID)
			{
				if(_playerInventory.equippedRiderItems.ContainsKey(subCategory))
				{
					return GetItemById(_playerInventory.equippedRiderItems[subCategory]);
				}
			} 
			else if(_playerInventory.equippedHorsesItems.ContainsKey(ownerId) && _playerInventory.equippedHorsesItems[ownerId].ContainsKey(subCategory))
			{
				return GetItemById(_playerInventory.equippedHorsesItems[ownerId][subCategory]);
			}
			return null;
		}
		
		public Item GetDefaultItemByItemSubCategoryType(ItemSubCategoryType subCategory)
		{
			if(_defaultItemsSortedByItemSubCategory.ContainsKey(subCategory))
			{
				uint itemId = _defaultItemsSortedByItemSubCategory[subCategory];
				return _items[itemId];
			}
			return null;
		}

		/// <summary>
		/// Diffs against the current equipment before replacing it, and fires itemEquipped only for
		/// ids not worn before. For example, worn {10, 20} and new {10, 30} replaces the set and
		/// fires once, for 30; 20 is dropped with no signal.
		/// </summary>
		public void SetEquippedItems(uint ownerId, List<uint> itemIds)
		{
			List<uint> itemsEquipped = null;
			List<Tuple<uint, uint>> newItemsEquipped = new List<Tuple<uint, uint>>();
			if (ownerId == RIDER_OWNER_ID) {
				itemsEquipped = new List<uint> (_playerInventory.equippedRiderItems.Values);
			} else {
				itemsEquipped = new List<uint> (_playerInventory.equippedHorsesItems [ownerId].Values);
			}

			for (int i = 0, l = itemIds.Count; i < l; ++i) {
				if (!itemsEquipped.Contains (itemIds [i])) {
					newItemsEquipped.Add(new Tuple<uint, uint>(ownerId, itemIds[i]));
				}
			}

			if (ownerId == RIDER_OWNER_ID) {
				SetEquippedRiderItems (itemIds);
			} else {
				SetEquippedHorsesItems (ownerId, itemIds);
			}

			// Signals go out after the new equipment is stored, so listeners reading it see the
			// final state.
			for(int i = 0, l = newItemsEquipped.Count; i < l; ++i)
			{
				_itemEquipped.Execute(newItemsEquipped[i]);
			}
		}

		/// <summary>
		/// Keeps the current list when nothing is stored, the root key is absent or parsing yields
		/// null; otherwise replaces it with a new list.
		/// </summary>
		public void LoadItemsNewStates()
		{
			string itemNewStates = MSDKGamePreferences.GetString (ITEMS_NEW_STATES_LOCAL_PROPERTY, string.Empty);
			if (!string.IsNullOrEmpty (itemNewStates)) 
			{
				JSON json = new JSON ();
				json.serialized = itemNewStates;
				if (json.fields != null && json.fields.ContainsKey (ITEMS_NEW_STATES_ROOT)) 
				{
					uint[] itemIds = json.ToArray<uint> (ITEMS_NEW_STATES_ROOT);

					if (itemIds != null) {
						_newItems = new List<uint> (itemIds);
					}
				}
			}
		}

		public void SaveItemsNewStates()
		{
			// Writes the JSON by hand, with ids joined by commas inside the array. For example,
			// ids 4 and 7 give 4,7 once the final comma is cut by shortening the builder; an empty
			// list writes an empty array.
			StringBuilder json = new StringBuilder ();
			json.AppendLine("{");
			json.AppendLine("\"" + ITEMS_NEW_STATES_ROOT + "\" : ");
			json.AppendLine("[");
			if (_newItems != null && _newItems.Count > 0) {
				for (int i = 0, l = _newItems.Count; i < l; ++i) {
					json.Append (_newItems[i] + ",");
				}
				json.Length--; // Remove last coma
			}
			json.AppendLine("]");
			json.AppendLine("}");
			// Saves first, then fires itemNewStateChanged, so every save notifies listeners.
			MSDKGamePreferences.SetString (ITEMS_NEW_STATES_LOCAL_PROPERTY, json.ToString());
			_itemNewStateChanged.Execute (_newItems);
		}

		/// <summary>
		/// Dictionary.Add throws on a duplicate pack id.
		/// </summary>
		public void InitializeItemPack(List<ItemPack> itemPacks)
		{
			_itemPacks.Clear ();
			for(int i = 0, l = itemPacks.Count; i < l; ++i)
			{
				_itemPacks.Add(itemPacks[i].itemPackId, itemPacks[i]);
			}
		}

		public void InitializeBuyableHorse(List<BuyableHorse> buyableHorses)
		{
			_buyableHorses.Clear ();
			for(int i = 0, l = buyableHorses.Count; i < l; ++i)
			{
				_buyableHorses.Add (buyableHorses[i].idWrapper.id, buyableHorses [i]);
			}
		}

		/// <summary>
		/// Uses the indexer, so an id not loaded by InitializeBuyableHorse throws; GetItemPack
		/// returns null instead.
		/// </summary>
		public BuyableHorse GetBuyableHorse(uint buyableHorseId)
		{
			return _buyableHorses[buyableHorseId];
		}

		public ItemPack GetItemPack(uint itemPackId)
		{
			return _itemPacks.ContainsKey(itemPackId) ? _itemPacks[itemPackId] : null;
		}

		/// <summary>
		/// Disposes signals and empties catalog and inventory, then swaps in a fresh inventory so
		/// completeSets, which Clear keeps, starts empty. It also resets the locks and selection
		/// without firing their signals. Packs, buyable horses, new-item ids and the pack counter
		/// are kept.
		/// </summary>
		public void ResetGameData()
		{
			Reset();
			Clear();
			_playerInventory = new PlayerInventory();
			_isItemSelectonLocked = false;
			_isItemTradingLocked = false;
			_selectedItemIdWrapper = new IdentifierWrapper();
			_defaultItemsSortedByItemSubCategory.Clear();
			this.state = ModelState.NOT_INITIALIZED;
		}
	}
}
