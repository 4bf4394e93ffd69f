/*
 * Loads the shop from the server and prepares sale flags for the inventory UI tabs. Execute sends
 * the shop request at once when a player id is known; otherwise it waits for the player connection
 * signal. The response fills the store model, starts the primary store service with the inventory
 * transaction callbacks, and works out which tabs and sub-tabs show a sale. It then marks the
 * store available, fires initialized and reports its loading as done. The primary store reports
 * its own loading separately through its success handler.
 */
using System.Collections.Generic;

using UnityEngine;

using Ownion.Context;
using Ownion.Controller;
using Ownion.Model;
using Ownion.Event;
using Ownion.Service;

using Json.Parser;

using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Parser;
using Prisaro.Helper;
using Prisaro.Event;
using System;

namespace Prisaro.Controller {
	public class StoreInitializationController : AbstractController {

		private StoreModel _storeModel;
		private UserModel _userModel;
		private InventoryModel _inventoryModel;
		private NetworkService _networkService;
		private MSDKPrimaryStoreService _MSDKPrimaryStoreService;
		private InventoryTransactionService _inventoryTransactionService;
		private LoadAssetService _loadAssetService;

		public StoreInitializationController() {
		}

		/// <summary>
		/// JSON key of the sales expiration delay in the shop response.
		/// </summary>
		static readonly string SALES_EXPIRATION_DELAY = "sales_expiration_delay";
		
		public override void CreationComplete ()
		{
			_storeModel                  = GetModel<StoreModel>();
			_userModel                   = GetModel<UserModel>();
			_inventoryModel 			 = GetModel<InventoryModel>();
			_networkService              = GetService<NetworkService>();
			_MSDKPrimaryStoreService     = GetService<MSDKPrimaryStoreService>();
			_inventoryTransactionService = GetService<InventoryTransactionService>();
			_loadAssetService 			 = GetService<LoadAssetService>();
		}
		public override void Reset () {}

		public override void Execute ()
		{
			// A player id of zero or less means no player is known yet, so the request is
			// deferred.
			if (_userModel.playerId > 0) {
				_networkService.SendRequest(NetworkRouteName.SHOP_INDEX, 
				                            new object[] { _userModel.playerId },
				                            OnGetStoreItemsRequestSucceed, null, string.Empty);
			} else {
				_userModel.playerConnected.Bind(PlayerConnectedHandler);
			}
		}

		private void PlayerConnectedHandler(int playerId) {
			// The handler unbinds itself first so it sends only one shop request per binding. It
			// reads the id from the user model rather than from its argument.
			_userModel.playerConnected.Unbind(PlayerConnectedHandler);
			_networkService.SendRequest(NetworkRouteName.SHOP_INDEX,
			                            new object[] { _userModel.playerId },
			                            OnGetStoreItemsRequestSucceed, null, string.Empty);
		}

		private void OnGetStoreItemsRequestSucceed(JSON resultJSON) {
			
			_storeModel.storeItems               = StoreItemParser.Parse(resultJSON);
			_storeModel.cyclicStoreItems         = CyclicStoreItemParser.Parse(resultJSON);
			_storeModel.cyclicStoreConfiguration = CyclicStoreItemParser.ParseConfiguration(resultJSON, _loadAssetService);
			_storeModel.salesExpirationDelay     = resultJSON.ToInt(SALES_EXPIRATION_DELAY);

			// The primary store is started only after the shop data is parsed; its success handler
			// later unlocks the primary store items.
			_MSDKPrimaryStoreService.Initialize(InitializePrimaryStoreSuccessHandler, _inventoryTransactionService.ComputeInventoryTransaction, _inventoryTransactionService.ReleaseInventoryTransaction, _inventoryTransactionService.CancelInventoryTransaction);

			// Sale flags use item definitions from the inventory model, so the inventory items
			// need to be initialized before this response is handled.
			SetStoreSalesUI(_storeModel.storeItems);

			_storeModel.state = ModelState.AVAILABLE;
			_storeModel.initialized.Execute(true);

			// This loading event is tagged with the store model's externalLoading value, which is
			// separate from the one the primary store success handler sends.
			this.Dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADED, StoreModel.externalLoading));
		}

		/// <summary>
		/// Sets a flag for each tab and sub-tab saying whether it holds at least one discounted
		/// item, and the cyclic shop tab is always flagged. For example, if the only discount is 20
		/// on a consumable, only the consumable and cyclic tabs are true, and every horse and rider
		/// sub-tab is false.
		/// </summary>
		private void SetStoreSalesUI(Dictionary<uint, StoreItem> storeItems) {
			
			_storeModel.mainStateSales[InventoryUIMainState.CYCLIC_SHOP_TAB] = true;
			_storeModel.mainStateSales[InventoryUIMainState.CONSUMABLE_TAB] 	= CheckSalesForMainCategory(storeItems, Type.Enum.ItemMainCategoryType.CONSUMABLE);
			_storeModel.mainStateSales[InventoryUIMainState.HORSE_ITEM_TAB]		= CheckSalesForMainCategory(storeItems, Type.Enum.ItemMainCategoryType.HORSE_ITEM);
			_storeModel.mainStateSales[InventoryUIMainState.RIDER_ITEM_TAB]		= CheckSalesForMainCategory(storeItems, Type.Enum.ItemMainCategoryType.RIDER_ITEM);
			_storeModel.mainStateSales[InventoryUIMainState.HORSE_TAB]			= CheckSalesForMainCategory(storeItems, Type.Enum.ItemMainCategoryType.HORSE);
			_storeModel.mainStateSales[InventoryUIMainState.PACK_TAB]			= CheckSalesForMainCategory(storeItems, Type.Enum.ItemMainCategoryType.TREASURE);

			// Sub-tabs are only scanned when their parent tab has a sale. Otherwise each one is
			// set to false explicitly, so values from an earlier load do not remain.
			if (_storeModel.mainStateSales[InventoryUIMainState.HORSE_ITEM_TAB]) {
				_storeModel.subStateSales[InventoryUISubState.HORSE_COAT]           = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.PRIMARY_COAT);
				_storeModel.subStateSales[InventoryUISubState.HORSE_COAT_PATTERN]   = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.COAT_PATTERN);
				_storeModel.subStateSales[InventoryUISubState.HORSE_LEGS_PATTERN]   = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.LEGS_PATTERN);
				_storeModel.subStateSales[InventoryUISubState.HORSE_MANE]           = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.MANE);
				_storeModel.subStateSales[InventoryUISubState.HORSE_MASK]           = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.MASK);
				_storeModel.subStateSales[InventoryUISubState.HORSE_REINS]          = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.REINS);
				_storeModel.subStateSales[InventoryUISubState.HORSE_SADDLE]         = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.SADDLE);
				_storeModel.subStateSales[InventoryUISubState.HORSE_SADDLE_CLOTH]   = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.SADDLE_CLOTH);
				_storeModel.subStateSales[InventoryUISubState.HORSE_SOCKS]          = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.SOCKS);
				_storeModel.subStateSales[InventoryUISubState.HORSE_TAIL]           = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.TAIL);
			} else {
				_storeModel.subStateSales[InventoryUISubState.HORSE_COAT]           = false;
				_storeModel.subStateSales[InventoryUISubState.HORSE_COAT_PATTERN]   = false;
				_storeModel.subStateSales[InventoryUISubState.HORSE_LEGS_PATTERN]   = false;
				_storeModel.subStateSales[InventoryUISubState.HORSE_MANE]           = false;
				_storeModel.subStateSales[InventoryUISubState.HORSE_MASK]           = false;
				_storeModel.subStateSales[InventoryUISubState.HORSE_REINS]          = false;
				_storeModel.subStateSales[InventoryUISubState.HORSE_SADDLE]         = false;
				_storeModel.subStateSales[InventoryUISubState.HORSE_SADDLE_CLOTH]   = false;
				_storeModel.subStateSales[InventoryUISubState.HORSE_SOCKS]          = false;
				_storeModel.subStateSales[InventoryUISubState.HORSE_TAIL]           = false;
			}

			if (_storeModel.mainStateSales[InventoryUIMainState.RIDER_ITEM_TAB]) {
				_storeModel.subStateSales[InventoryUISubState.RIDER_BOOTS]          = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.BOOTS);
				_storeModel.subStateSales[InventoryUISubState.RIDER_FACE]           = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.FACE);
				_storeModel.subStateSales[InventoryUISubState.RIDER_GLOVES]         = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.GLOVES);
				_storeModel.subStateSales[InventoryUISubState.RIDER_HAIR]           = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.HAIR_CUT);
				_storeModel.subStateSales[InventoryUISubState.RIDER_HAT]            = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.HAT);
				_storeModel.subStateSales[InventoryUISubState.RIDER_PANTS]          = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.PANT);
				_storeModel.subStateSales[InventoryUISubState.RIDER_TORSO]          = CheckSalesForSubCategory(storeItems, Type.Enum.ItemSubCategoryType.TORSO);
			} else {
				_storeModel.subStateSales[InventoryUISubState.RIDER_BOOTS]          = false;
				_storeModel.subStateSales[InventoryUISubState.RIDER_FACE]           = false;
				_storeModel.subStateSales[InventoryUISubState.RIDER_GLOVES]         = false;
				_storeModel.subStateSales[InventoryUISubState.RIDER_HAIR]           = false;
				_storeModel.subStateSales[InventoryUISubState.RIDER_HAT]            = false;
				_storeModel.subStateSales[InventoryUISubState.RIDER_PANTS]          = false;
				_storeModel.subStateSales[InventoryUISubState.RIDER_TORSO]          = false;
			}
		}

		/// <summary>
		/// Scans the store items and returns true at the first one with a positive discount whose
		/// inventory item is in the given main category. An empty store, or one with no discounts,
		/// gives false.
		/// </summary>
		private bool CheckSalesForMainCategory(Dictionary<uint, StoreItem> storeItems, Type.Enum.ItemMainCategoryType mainCategory) {
			foreach (StoreItem item in storeItems.Values) {
				if (item.discount > 0) {
					Item subItem = _inventoryModel.GetItemById(item.itemId);
					if (subItem.mainCategory == mainCategory) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same scan as the main category check, but matching the item's sub category; when nothing
		/// matches, each call walks the whole store.
		/// </summary>
		private bool CheckSalesForSubCategory(Dictionary<uint, StoreItem> storeItems, Type.Enum.ItemSubCategoryType subCategory) {
			foreach (StoreItem item in storeItems.Values) {
				if (item.discount > 0) {
					Item subItem = _inventoryModel.GetItemById(item.itemId);
					if (subItem.subCategory == subCategory) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The boolean argument is not read; success always unlocks the primary store items and
		/// reports the primary store's loading as done.
		/// </summary>
		private void InitializePrimaryStoreSuccessHandler(bool a) {
			_storeModel.arePrimaryStoreItemsLocked = false;

			this.Dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADED, MSDKPrimaryStoreService.externalLoading));
		}
	}
}
