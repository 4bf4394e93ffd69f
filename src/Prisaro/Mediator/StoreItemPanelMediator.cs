/*
 * Drives the store's item list. When models are ready it sorts every store item into a per-tab
 * list by main category, maps treasure items to their store entries, and keeps cyclic-shop items
 * in slot order. Tab and sub-tab changes, re-enabling, and cleared store previews all go through
 * GetSortedItems: it filters the current tab by sub-category, sorts by price, hands the list to
 * the base class and selects the first entry. The cyclic tab is not filtered; SetCyclicSortedItems
 * instead gives each slot a locked, unlockable, unavailable or buyable look. Dispatcher store
 * events rebuild or redraw the cyclic slots, and lock and wish notifications toggle button
 * interactivity.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using Ownion.Event;
using Ownion.EventDispatcher;
using Ownion.Mediator;

using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;

using Prisaro.Service;
using Prisaro.View;

using Prisaro.Helper;

namespace Prisaro.Mediator
{
	
	/// <summary>
	/// Store version of the buyable item panel: builds StoreItemUI buttons for the active store tab
	/// and wires buy, select, wish and unlock actions to the store, wish-list and preview events.
	/// </summary>
	[AddComponentMenu("Scripts/Prisaro/Mediator/GUI/Store/StoreItemPanelMediator")]
	public class StoreItemPanelMediator : AbstractBuyableItemPanelMediator
	{	
		// Model
		protected InventoryUIModel _inventoryUIModel = null;
		protected WishListModel _wishListModel = null;
		
		/// <summary>
		/// One item list per store tab, filled in ModelsReady; only the cyclic tab's list is
		/// rebuilt later, in OnRefreshCylicItems. Items whose main category matches no branch in
		/// ModelsReady are placed in no tab.
		/// </summary>
		private Dictionary<InventoryUIMainState, List<Type.Item>> _preSortedItems = new Dictionary<InventoryUIMainState, List<Type.Item>>();

		/// <summary>
		/// Rebuilt on each PACK_TAB visit and holds only the pack items whose primary store lookup
		/// returned an entry.
		/// </summary>
		private Dictionary<Item, MSDK.msdk_PrimaryStoreItem> _itemToPrimaryStoreItem = new Dictionary<Item, MSDK.msdk_PrimaryStoreItem>();

		/// <summary>
		/// File and key pair that OnUnlockCyclicItem resolves through _langModel to get the unlock
		/// confirmation title.
		/// </summary>
		[SerializeField]
		[Header("UNLOCK_CYCLIC_SLOT_TITLE")]
		[Space]
		protected OwnionLang.Type.TranslationTuple UNLOCK_CYCLIC_SLOT_TITLE_TUPLE = new OwnionLang.Type.TranslationTuple();
		
		/// <summary>
		/// File and key pair for the body text of the same unlock confirmation dialog.
		/// </summary>
		[SerializeField]
		[Header("UNLOCK_CYCLIC_SLOT_CONTENT")]
		protected OwnionLang.Type.TranslationTuple UNLOCK_CYCLIC_SLOT_CONTENT_TUPLE = new OwnionLang.Type.TranslationTuple();

		public StoreItemPanelMediator() : base() { }
		
		/// <summary>
		/// GET and REFRESH of cyclic items both rebuild the cyclic list, while UNLOCK and BUY only
		/// redraw the slot states over the existing list.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			_MSDKPrimaryStoreService = GetService<MSDKPrimaryStoreService>();
			_inventoryTransactionService = GetService<InventoryTransactionService>();
			
			_inventoryUIModel = GetModel<InventoryUIModel>();

			// WishListModel is optional; when it is absent _wishListModel stays null and
			// OnWishItem does nothing.
			if (ModelExists<WishListModel>() == true)
				_wishListModel = WaitModel<WishListModel>();
			
			Dispatcher.BindCallback(StoreEvent.GET_CYCLIC_ITEMS, OnRefreshCylicItems);
			Dispatcher.BindCallback(StoreEvent.REFRESH_CYCLIC_ITEMS, OnRefreshCylicItems);
			Dispatcher.BindCallback(StoreEvent.UNLOCK_CYCLIC_ITEM, OnCyclicItemEvent);
			Dispatcher.BindCallback(StoreEvent.BUY_CYCLIC_ITEM, OnCyclicItemEvent);
		}
		
		/// <summary>
		/// Each model callback is unbound only if it is still registered, so Destroy does not
		/// depend on ModelsReady having bound them.
		/// </summary>
		public override void Destroy()
		{
			base.Destroy();

			for (int i = 0; i < _itemUIs.Count; ++i)
				RemoveListeners(_itemUIs[i]);
			
			if (_inventoryUIModel != null)
			{
				if (_inventoryUIModel.storeMainStateChanged.HasCallback(OnStoreMainStateChanged) == true)
					_inventoryUIModel.storeMainStateChanged.Unbind(OnStoreMainStateChanged);
				
				if (_inventoryUIModel.storeSubStateChanged.HasCallback(OnStoreSubStateChanged) == true)
					_inventoryUIModel.storeSubStateChanged.Unbind(OnStoreSubStateChanged);
			}

			if (_storeModel != null && _storeModel.storeItemsLocked.HasCallback(OnStoreItemsLocked) == true)
				_storeModel.storeItemsLocked.Unbind(OnStoreItemsLocked);
			
			if (_wishListModel != null && _wishListModel.itemWished.HasCallback(OnItemWished) == true)
				_wishListModel.itemWished.Unbind(OnItemWished);
			
		}
		
		/// <summary>
		/// Must run once per instance, because Dictionary.Add throws on keys that already exist.
		/// The lists are filled before base.ModelsReady, before the state callbacks are bound and
		/// before InitMainState, so the first GetSortedItems finds every tab key present.
		/// </summary>
		public override void ModelsReady()
		{
			_preSortedItems.Add(InventoryUIMainState.CONSUMABLE_TAB, 	new List<Type.Item>());
			_preSortedItems.Add(InventoryUIMainState.CYCLIC_SHOP_TAB, 	new List<Type.Item>());
			_preSortedItems.Add(InventoryUIMainState.HORSE_TAB, 		new List<Type.Item>());
			_preSortedItems.Add(InventoryUIMainState.HORSE_ITEM_TAB, 	new List<Type.Item>());
			_preSortedItems.Add(InventoryUIMainState.PACK_TAB,		 	new List<Type.Item>());
			_preSortedItems.Add(InventoryUIMainState.RIDER_ITEM_TAB, 	new List<Type.Item>());

			Type.Item findItem = null;
			// For example, an item whose main category is TREASURE goes to PACK_TAB and is also
			// recorded in _itemToStoreItem. An item whose category is NONE is skipped.
			foreach (KeyValuePair<uint, Type.StoreItem> storeItem in _storeModel.storeItems)
			{
				findItem = _inventoryModel.GetItemById(storeItem.Value.itemId);

				if (findItem.mainCategory == ItemMainCategoryType.CONSUMABLE)
				{
					_preSortedItems[InventoryUIMainState.CONSUMABLE_TAB].Add(findItem);
				}
				else if (findItem.mainCategory == ItemMainCategoryType.HORSE)
				{
					_preSortedItems[InventoryUIMainState.HORSE_TAB].Add(findItem);
				}
				else if (findItem.mainCategory == ItemMainCategoryType.HORSE_ITEM)
				{
					_preSortedItems[InventoryUIMainState.HORSE_ITEM_TAB].Add(findItem);
				}
				else if (findItem.mainCategory == ItemMainCategoryType.RIDER_ITEM)
				{
					_preSortedItems[InventoryUIMainState.RIDER_ITEM_TAB].Add(findItem);
				}
				else if (findItem.mainCategory == ItemMainCategoryType.TREASURE)
				{
					_preSortedItems[InventoryUIMainState.PACK_TAB].Add(findItem);
					// This entry is what lets CachePrimaryStoreItems find the store identifier
					// used for the real-currency price lookup.
					_itemToStoreItem.Add(findItem, _storeModel.storeItems[storeItem.Key]);
				}
			}
			
			// List index equals slot index. SetCyclicSortedItems depends on _itemUIs[i] and
			// cyclicStoreItems[i] describing the same slot.
			for (int i = 0; i < _storeModel.cyclicStoreItems.Count; ++i)
			{
				findItem = _inventoryModel.GetItemById(_storeModel.cyclicStoreItems[i].itemId);
				_preSortedItems[InventoryUIMainState.CYCLIC_SHOP_TAB].Add(findItem);
			}
			
			base.ModelsReady();

			_inventoryUIModel.storeMainStateChanged.Bind(OnStoreMainStateChanged);
			_inventoryUIModel.storeSubStateChanged.Bind(OnStoreSubStateChanged);

			_storeModel.storeItemsLocked.Bind(OnStoreItemsLocked);

			if (_wishListModel != null)
				_wishListModel.itemWished.Bind(OnItemWished);

			// Fills the panel for whatever tab InventoryUIModel already holds.
			InitMainState();
		}
		
		/// <summary>
		/// Before ModelsReady the tab lists do not exist yet, so a refresh on enable is skipped
		/// until then.
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable();
			if (_modelsAreReady == true)
				GetSortedItems(_inventoryUIModel.storeMainState, _inventoryUIModel.storeSubState);
		}

		protected override ApplicationState GetApplicationState ()
		{
			return ApplicationState.STORE;
		}
		
		/// <summary>
		/// Virtual so subclasses can change what is shown first. By default it behaves like a
		/// main-state change to the current tab.
		/// </summary>
		protected virtual void InitMainState()
		{
			OnStoreMainStateChanged(_inventoryUIModel.storeMainState);
		}

		/// <summary>
		/// Looks up the store entry by the item's uniqueId and draws the pack amount, the
		/// discounted price and the discount. The wish button stays non-interactable for TREASURE
		/// items.
		/// </summary>
		protected override void InitializeItemUI (Type.Item item, ItemUIBase itemUI)
		{
			StoreItemUI storeItemUI = (StoreItemUI)itemUI;
			
			Type.StoreItem storeItem = _storeModel.storeItems[item.uniqueId];
			
			storeItemUI.SetAmountUI(_inventoryModel.GetItemPack(item.uniqueId));
			storeItemUI.SetPriceUI(item.price, storeItem.discount);
			storeItemUI.SetDiscountUI(storeItem.discount);

			(storeItemUI.wishButton as Selectable).interactable = item.mainCategory == ItemMainCategoryType.TREASURE ? false : true;

			// On the cyclic tab, SetCyclicSortedItems chooses the slot's look afterwards, so the
			// generic look is applied only on the other tabs.
			if (_inventoryUIModel.storeMainState != InventoryUIMainState.CYCLIC_SHOP_TAB)
				storeItemUI.ShowGenericUI();

			// A soft-currency price of 0 shows the loading state instead of a price. For example,
			// isRealCurrency false with amount 0 shows loading, and any real-currency price is
			// shown directly.
			if (item.price.isRealCurrency == false && item.price.amount == 0)
			{
				storeItemUI.SetLoadingPrice(true);
			}
			else
			{
				storeItemUI.SetLoadingPrice(false);
			}
		}
		
		/// <summary>
		/// itemId and storeItem are copied into locals so each button's closure acts on its own
		/// item. On the cyclic tab no buy listener is added here; SetCyclicSortedItems adds one per
		/// slot together with the slot id.
		/// </summary>
		protected override void AddListeners (Type.Item item, ItemUIBase itemUI)
		{
			StoreItemUI storeItemUI = (StoreItemUI)itemUI;
			
			uint itemId = item.uniqueId;
			Type.StoreItem storeItem = _storeModel.storeItems[itemId];

			// Button SFX

			Assets.Source.Mediator.Sound.ButtonClickFXMediator buttonClickFXMediator = null;

			// The click sound is attached only when the button carries a ButtonClickFXMediator.
			buttonClickFXMediator = storeItemUI.buyButton.GetComponent<Assets.Source.Mediator.Sound.ButtonClickFXMediator>();
			
			if (buttonClickFXMediator != null)
			{
				storeItemUI.buyButton.onClick.AddListener(buttonClickFXMediator.ButtonClickHandler);
			}

			storeItemUI.wishButton.onClick.AddListener(
				() =>
				{
					OnWishItem(itemId);
				});

			buttonClickFXMediator = storeItemUI.wishButton.GetComponent<Assets.Source.Mediator.Sound.ButtonClickFXMediator>();

			if (buttonClickFXMediator != null)
			{
				storeItemUI.wishButton.onClick.AddListener(buttonClickFXMediator.ButtonClickHandler);
			}
			
			// Only outside the cyclic tab does selecting go through the plain OnSelectItem; cyclic
			// selection also updates the preview type.
			if (_inventoryUIModel.storeMainState != InventoryUIMainState.CYCLIC_SHOP_TAB)
			{
				storeItemUI.buyButton.onClick.AddListener(
					() => 
					{
						OnBuyItem(storeItem);
					});
				
				storeItemUI.selectButton.onClick.AddListener(
					() =>  
					{
						OnSelectItem(new IdentifierWrapper(itemId), itemUI); 
					});
			}
			else
			{
				storeItemUI.selectButton.onClick.AddListener(
					() =>  
					{
						OnSelectCyclicShopItem(new IdentifierWrapper(itemId), itemUI); 
					});
			}
		}
		
		/// <summary>
		/// RemoveAllListeners also drops the sound and closure listeners added in AddListeners and
		/// SetCyclicSortedItems. The unlock button is cleared only while the cyclic tab is current.
		/// </summary>
		protected override void RemoveListeners (ItemUIBase itemUI)
		{
			if (itemUI != null)
			{
				StoreItemUI storeItemUI = (StoreItemUI)itemUI;
				
				if (storeItemUI.buyButton != null)
					storeItemUI.buyButton.onClick.RemoveAllListeners();
				
				if (storeItemUI.selectButton != null)
					storeItemUI.selectButton.onClick.RemoveAllListeners();
				
				if (storeItemUI.wishButton != null)
					storeItemUI.wishButton.onClick.RemoveAllListeners();
				
				if (_inventoryUIModel != null && _inventoryUIModel.storeMainState == InventoryUIMainState.CYCLIC_SHOP_TAB && storeItemUI.unlockButton != null)
					storeItemUI.unlockButton.onClick.RemoveAllListeners();
			}
		}
		
		/// <summary>
		/// Store previews are cleared before the new tab's list is built and its first item is
		/// selected.
		/// </summary>
		protected void OnStoreMainStateChanged(InventoryUIMainState newMainState)
		{
			Dispatcher.Dispatch(new PreviewEvent(PreviewEvent.CLEAN_PREVIEWED_ITEMS, ApplicationState.STORE, false));
			GetSortedItems(newMainState, _inventoryUIModel.storeSubState);
		}
		
		protected void OnStoreSubStateChanged(InventoryUISubState newSubState)
		{
			GetSortedItems(_inventoryUIModel.storeMainState, newSubState);
		}

		/// <summary>
		/// The sub-state maps through INVENTORY_ITEM_CATEGORIES to a list of sub-categories, and
		/// only items whose subCategory is in that list are kept, then ordered by
		/// ItemPriceComparer. For example, horse-item and rider-item tabs select nothing (an empty
		/// IdentifierWrapper), while the other tabs select their first item when the list is not
		/// empty.
		/// </summary>
		private void GetSortedItems(InventoryUIMainState mainState, InventoryUISubState subState)
		{
			if (mainState != InventoryUIMainState.CYCLIC_SHOP_TAB)
			{
				if (mainState == InventoryUIMainState.PACK_TAB)
				{
					// Pack prices are fetched before the list is built, so pack items carry the
					// latest real-currency prices when their UIs are drawn.
					CachePrimaryStoreItems();
				}
					
				List<ItemSubCategoryType> subCategories = InventoryUIModel.INVENTORY_ITEM_CATEGORIES[subState];
			
				List<Type.Item> sortedItems = _preSortedItems[_inventoryUIModel.storeMainState].FindAll(
					delegate (Type.Item item)
					{
						return subCategories.IndexOf(item.subCategory) != -1;
					});
				
				sortedItems.Sort(new ItemPriceComparer());
				
				SetSortedItems(sortedItems);

				if (sortedItems.Count > 0 && mainState != InventoryUIMainState.HORSE_ITEM_TAB && mainState != InventoryUIMainState.RIDER_ITEM_TAB)
				{
					// Pairs the first sorted item with _itemUIs[0], the first UI that
					// SetSortedItems produced.
					OnSelectItem(new IdentifierWrapper(sortedItems[0].uniqueId), _itemUIs[0]);
				}
				else
				{
					OnSelectItem(new IdentifierWrapper(), null);
				}
			}
			else
			{
				// The cyclic tab keeps slot order without filtering or sorting, so list position
				// matches slot id.
				List<Type.Item> sortedItems = _preSortedItems[mainState];
				
				SetSortedItems(sortedItems);
				SetCyclicSortedItems();

				UpdatePreviewType(sortedItems[0]);

				OnSelectItem(new IdentifierWrapper(sortedItems[0].uniqueId), _itemUIs[0]);
			}
		}

		/// <summary>
		/// Writes the fetched price and formatted price onto the Item objects held in the pack
		/// list, so the values persist across tab switches. An item whose lookup returns null keeps
		/// its previous price and gets no map entry.
		/// </summary>
		private void CachePrimaryStoreItems()
		{
			_itemToPrimaryStoreItem.Clear();

			List<Type.Item> sortedItems = _preSortedItems[InventoryUIMainState.PACK_TAB];

			for (int i = 0; i < sortedItems.Count; ++i)
			{
				// The first lookup passes allowRetry false and every later one passes true.
				bool allowRetry = i > 0;
				
				string storeIdentifier = _itemToStoreItem[sortedItems[i]].identifier;
				
				MSDKPrimaryStoreItem primaryStoreItem = MSDKPrimaryStoreService.GetPrimaryStoreItem(storeIdentifier, allowRetry);

				if (primaryStoreItem != null)
				{
					sortedItems[i].price.realCurrency = primaryStoreItem.item.storePack.m_price;				
					sortedItems[i].price.formattedRealCurrency = primaryStoreItem.item.storePack.m_formattedPrice;

					_itemToPrimaryStoreItem.Add(sortedItems[i], primaryStoreItem.item);
				}

			}

		}

		/// <summary>
		/// Each slot is drawn in one of four states: locked but unlockable (unlock button with that
		/// slot's price), locked only, unlocked but unavailable, or buyable. slotId is copied per
		/// iteration so each buy closure receives its own slot.
		/// </summary>
		protected virtual void SetCyclicSortedItems()
		{
			StoreItemUI storeItemUI = null;
			
			Assets.Source.Mediator.Sound.ButtonClickFXMediator buttonClickFXMediator = null;

			for (int i = 0; i < _storeModel.cyclicStoreItems.Count; ++i)
			{
				int slotId = i;
				
				StoreItem storeItem = _storeModel.cyclicStoreItems[slotId];
				Type.Item item = _inventoryModel.GetItemById(storeItem.itemId);

				storeItemUI = (StoreItemUI)_itemUIs[slotId];

				// The unlock price and the sale headband both come from the cyclic store
				// configuration, indexed by slot.
				if (storeItem.isUnlocked == false && storeItem.isUnlockable == true)
				{
					storeItemUI.ShowUnlockUI();
					storeItemUI.SetUnlockPriceUI(_storeModel.cyclicStoreConfiguration.unlockPrices[slotId]);
					storeItemUI.ShowSaleHeadband(_storeModel.cyclicStoreConfiguration.hasDiscountOnUnlockPrices[slotId]);
					
					storeItemUI.unlockButton.onClick.AddListener(OnUnlockCyclicItem);

					buttonClickFXMediator = storeItemUI.unlockButton.GetComponent<Assets.Source.Mediator.Sound.ButtonClickFXMediator>();

					if (buttonClickFXMediator != null)
					{
						storeItemUI.unlockButton.onClick.AddListener(buttonClickFXMediator.ButtonClickHandler);
					}
				}
				else if (storeItem.isUnlocked == false)
				{
					// Locked slots that cannot be unlocked yet get no listener, only the locked
					// look and the configured headband.
					storeItemUI.ShowLockedUI();
					storeItemUI.ShowSaleHeadband(_storeModel.cyclicStoreConfiguration.hasDiscountOnUnlockPrices[slotId]);
				}
				else if (storeItem.isAvailable == false)
				{
					// An unlocked but unavailable slot shows no headband and cannot be bought.
					storeItemUI.ShowUnavailableUI();
					storeItemUI.ShowSaleHeadband(false);
				}
				else
				{
					// Only unlocked, available slots get a buy listener, and it passes the slot id
					// along with the store entry.
					storeItemUI.ShowGenericUI();
					storeItemUI.ShowSaleHeadband(false);
					storeItemUI.buyButton.onClick.AddListener(
						() => 
						{
							OnBuyItem(storeItem, slotId);
						});
				}

				// Price and discount are drawn whatever state the slot is in.
				storeItemUI.SetPriceUI(item.price, storeItem.discount);
				storeItemUI.SetDiscountUI(storeItem.discount);
			}
		}
		
		/// <summary>
		/// TREASURE previews like CONSUMABLE. Any category not listed leaves the preview type as
		/// NONE.
		/// </summary>
		private void UpdatePreviewType(Type.Item item)
		{
			PreviewEnum val = PreviewEnum.NONE;
			
			switch (item.mainCategory)
			{
			case ItemMainCategoryType.CONSUMABLE:
			case ItemMainCategoryType.TREASURE:
				val = PreviewEnum.CONSUMABLE;
				break;
			case ItemMainCategoryType.HORSE:
				val = PreviewEnum.BUYABLE_HORSE;
				break;
			case ItemMainCategoryType.HORSE_ITEM:
				val = PreviewEnum.HORSE_ONLY;
				break;
			case ItemMainCategoryType.NONE:
				val = PreviewEnum.NONE;
				break;
			case ItemMainCategoryType.RIDER_ITEM:
				val = PreviewEnum.RIDER_ONLY;
				break;
			}
			
			Dispatcher.Dispatch(new PreviewEvent(PreviewEvent.CHANGE_PREVIEW_TYPE, val));
		}

		/// <summary>
		/// While store items are locked, both the buy and unlock buttons are non-interactable.
		/// </summary>
		protected virtual void OnStoreItemsLocked (bool locked)
		{
			EnableBuyButtons(!locked);
		}

		/// <summary>
		/// Dispatches only when nothing is wished yet or a different item is chosen. Wish buttons
		/// stay disabled until OnItemWished re-enables them, so a second request cannot start while
		/// one is pending.
		/// </summary>
		private void OnWishItem(uint itemId)
		{
			if (_wishListModel != null)
			{
				if (_wishListModel.wishedItemIdWrapper.isValid == false || _wishListModel.wishedItemIdWrapper.id != itemId)
				{
					EnableWishButtons(false);
					Dispatcher.Dispatch(new WishListEvent(WishListEvent.ITEM_WISHED, new IdentifierWrapper(itemId)));
				}
			}
		}

		private void OnItemWished (IdentifierWrapper wishedItemIdWrapper)
		{
			EnableWishButtons(true);
		}

		/// <summary>
		/// The count of unlocked slots is used as the index into unlockPrices, so the price shown
		/// is that of the next slot. For example, with two slots unlocked the price is
		/// unlockPrices[2]. Confirming calls BoughtUnlockCyclicItem.
		/// </summary>
		protected void OnUnlockCyclicItem()
		{
			int unlockedItem = 0;

			for (int i = 0; i < _storeModel.cyclicStoreItems.Count; ++i)
			{
				if (_storeModel.cyclicStoreItems[i].isUnlocked == true)
					unlockedItem++;
			}

			Dispatcher.Dispatch(new BuyingConfirmationEvent(BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION,
			                                                null,
			                                                _langModel.GetText(_langModel.LoadFileFromName(UNLOCK_CYCLIC_SLOT_TITLE_TUPLE.file),UNLOCK_CYCLIC_SLOT_TITLE_TUPLE.key),
			                                                _langModel.GetText(_langModel.LoadFileFromName(UNLOCK_CYCLIC_SLOT_CONTENT_TUPLE.file),UNLOCK_CYCLIC_SLOT_CONTENT_TUPLE.key),
			                                                new Price(_storeModel.cyclicStoreConfiguration.unlockPrices[unlockedItem], 0),
			                                                BoughtUnlockCyclicItem, null));
		}
		
		/// <summary>
		/// For a valid id the preview type is switched to the item's category and old previews are
		/// cleared before normal selection.
		/// </summary>
		private void OnSelectCyclicShopItem(IdentifierWrapper itemIdWrapper, ItemUIBase itemUI, bool force = false)
		{
			if (itemIdWrapper.isValid == true)
			{
				Type.Item item = _inventoryModel.GetItemById(itemIdWrapper.id);
				UpdatePreviewType(item);
				
				Dispatcher.Dispatch(new PreviewEvent(PreviewEvent.CLEAN_PREVIEWED_ITEMS, ApplicationState.STORE, false));
			}
			
			OnSelectItem(itemIdWrapper, itemUI, force);
		}
		
		/// <summary>
		/// The confirmation result value is not read; any callback dispatches UNLOCK_CYCLIC_ITEM.
		/// </summary>
		private void BoughtUnlockCyclicItem(int result)
		{
			Dispatcher.Dispatch(new StoreEvent(StoreEvent.UNLOCK_CYCLIC_ITEM));
		}
		
		/// <summary>
		/// The slot states are re-applied after RefreshItemUIs so each cyclic slot keeps its lock
		/// or buy look.
		/// </summary>
		private void OnCyclicItemEvent(IEvent evt)
		{
			RefreshItemUIs();
			SetCyclicSortedItems();
		}
		
		/// <summary>
		/// The cyclic list is always rebuilt from the model, but the panel is redrawn only while
		/// the cyclic tab is current. The redraw clears previews with true and forces selection of
		/// the first slot.
		/// </summary>
		private void OnRefreshCylicItems(IEvent evt)
		{
			Type.Item findItem = null;
			
			_preSortedItems[InventoryUIMainState.CYCLIC_SHOP_TAB].Clear();
			
			for (int i = 0; i < _storeModel.cyclicStoreItems.Count; ++i)
			{
				findItem = _inventoryModel.GetItemById(_storeModel.cyclicStoreItems[i].itemId);
				
				_preSortedItems[InventoryUIMainState.CYCLIC_SHOP_TAB].Add(findItem);
			}
			
			if (_inventoryUIModel.storeMainState != InventoryUIMainState.CYCLIC_SHOP_TAB)
				return;
			
			List<Type.Item> sortedItems = _preSortedItems[InventoryUIMainState.CYCLIC_SHOP_TAB];
			
			SetSortedItems(sortedItems);
			SetCyclicSortedItems();
			
			UpdatePreviewType(sortedItems[0]);
			
			Dispatcher.Dispatch(new PreviewEvent(PreviewEvent.CLEAN_PREVIEWED_ITEMS, ApplicationState.STORE, true));
			
			OnSelectItem(new IdentifierWrapper(sortedItems[0].uniqueId), _itemUIs[0], true);
		}

		/// <summary>
		/// The unlock button is toggled along with the buy button, so locking the store blocks
		/// unlocking too.
		/// </summary>
		protected override void EnableBuyButtons (bool enabled)
		{
			for (int i = 0; i < _itemUIs.Count; ++i)
			{
				(_itemUIs[i] as StoreItemUI).buyButton.interactable = enabled;
				(_itemUIs[i] as StoreItemUI).unlockButton.interactable = enabled;
			}
		}

		/// <summary>
		/// Sets the button component's enabled flag rather than interactable.
		/// </summary>
		private void EnableWishButtons(bool enabled)
		{
			for (int i = 0; i < _itemUIs.Count; ++i)
			{
				(_itemUIs[i] as StoreItemUI).wishButton.enabled = enabled;
			}
		}
		
		/// <summary>
		/// Reacts only while the panel is active and the cleared previews belong to the store.
		/// </summary>
		protected override void OnItemPreviewedCleared(ApplicationState state)
		{
			if (_isActive == true && state == ApplicationState.STORE)
				GetSortedItems(_inventoryUIModel.storeMainState, _inventoryUIModel.storeSubState);
		}
		
		/// <summary>
		/// Uses the same filter and price sort as GetSortedItems on the current tab and sub-tab,
		/// then dispatches BUY_ITEM for the first item. The id list and the flag list each have one
		/// entry.
		/// </summary>
		public void BuyTutorialItem()
		{
			List<ItemSubCategoryType> subCategories = InventoryUIModel.INVENTORY_ITEM_CATEGORIES[_inventoryUIModel.storeSubState];
			
			List<Type.Item> sortedItems = _preSortedItems[_inventoryUIModel.storeMainState].FindAll(
				delegate (Type.Item item)
				{
					return subCategories.IndexOf(item.subCategory) != -1;
				});
			
			sortedItems.Sort(new ItemPriceComparer());

			Dispatcher.Dispatch(new PlayerItemEvent(StoreEvent.BUY_ITEM, new List<uint>(){sortedItems[0].uniqueId}, SourceType.ITEM_PURCHASE, new List<bool>(){true}, 0, true));
		}

	}
}
