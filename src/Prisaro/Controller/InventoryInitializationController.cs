/*
 * Loads the item catalogue and the player's inventory into the inventory model. Execute clears the
 * model and requests the items text asset; its callback parses the catalogue, item packs and
 * buyable horses, then sends two player requests. The player items response fills player, rider
 * and per-horse items, marks the model available and dispatches the power-up initialization. The
 * complete-sets response is handled on its own, and the two responses can arrive in either order.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

using Json.Parser;

using Ownion;
using Ownion.Controller;
using Ownion.Event;
using Ownion.Model;
using Signal;

using Avocadow.Resource;
using Avocadow.Collections;

using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;

using Prisaro.Type;

using Prisaro.Parser;

namespace Prisaro.Controller {
	public class InventoryInitializationController : AbstractController {
		
		private LoadAssetService _loadAssetService;
		private NetworkService _networkService;
		private InventoryModel _inventoryModel;
		private UserModel _userModel;

		public InventoryInitializationController() {
		}
		
		/// <summary>
		/// These are JSON keys read from the player items and complete sets responses.
		/// </summary>
		static readonly string PLAYER_ITEMS = "player_items";
		static readonly string RIDER_ITEMS = "rider";
		static readonly string HORSE_ITEMS = "horses";
		static readonly string ITEMS = "items";
		static readonly string HORSE_ID = "id";
		static readonly string SETS = "sets";
		
		public override void CreationComplete ()
		{
			_loadAssetService = GetService<LoadAssetService>();
			_networkService = GetService<NetworkService>();
			_inventoryModel = GetModel<InventoryModel>();
			_userModel = GetModel<UserModel>();
		}
		public override void Reset ()
		{
		}
		
		public override void Execute ()
		{
			try
			{
				// The event content is a force-reload flag: true rebuilds an inventory that is
				// already available, false skips it.
				bool forceReload = (evt as MVCEvent<bool>).content;
				
				if(!forceReload && _inventoryModel.state == ModelState.AVAILABLE)
					return;
				else{
					_inventoryModel.Clear();

					Signal<string> loadItemsTextAsset = new Signal<string>();
					loadItemsTextAsset.Bind (OnItemsTextAssetLoaded);
					_inventoryModel.LoadItemsNewStates();
					_loadAssetService.LoadTextAssetCallback(InventoryModel.ITEM_ASSETBUNDLE_NAME, InventoryModel.ITEM_ASSETBUNDLE_MAIN_ASSET_NAME, loadItemsTextAsset);
				}
			}
			catch(System.Exception){
				
			}
		}
		
		/// <summary>
		/// The asset url passed in is the key used to fetch the loaded TextAsset from the provider.
		/// The catalogue, packs and buyable horses are all set up before either player request is
		/// sent.
		/// </summary>
		private void OnItemsTextAssetLoaded(string assetUrl) {
			
			TextAsset itemTextAsset = Provider<TextAsset>.instance.Get (assetUrl);
			
			ItemsParser itemsParser = new ItemsParser ();
			List<Item> itemsParsed = itemsParser.Parse (itemTextAsset.text);
			
			_inventoryModel.InitializeItems (itemsParsed);
			
			InitializeItemPack ();
			
			InitializeBuyableHorse();
			
			_networkService.SendRequest(NetworkRouteName.PLAYER_ITEM_INDEX,
			                            new object[] { _userModel.playerId },
			                            OnPlayerItemsRequestSucceed,
			                            null,
			                            string.Empty);
			
			_networkService.SendRequest(NetworkRouteName.PLAYER_COMPLETESETS, 
			                            new object[] { _userModel.playerId }, 
			                            OnPlayerCompleteSetRequestSucceed,
			                            null,
			                            string.Empty);
		}
		
		/// <summary>
		/// The model only becomes available here, after player, rider and horse items are stored,
		/// and not when the complete sets arrive.
		/// </summary>
		private void OnPlayerItemsRequestSucceed(JSON resultJSON) {
			_inventoryModel.InitializePlayerItems(PlayerItemParser.Parse(resultJSON));
			
			JSON riderItemsJSON = resultJSON.ToJSON(RIDER_ITEMS);
			_inventoryModel.InitializeRiderItems(new List<uint>(riderItemsJSON.ToArray<uint>(ITEMS)));
			
			JSON[] hoesesItemsJSONs = resultJSON.ToArray<JSON>(HORSE_ITEMS);
			Dictionary<uint, List<uint>> horsesItems = new Dictionary<uint, List<uint>>();
			// Each horse entry maps its id to its list of item ids; two entries with the same
			// horse id would make Dictionary.Add throw.
			for (int i = 0; i < hoesesItemsJSONs.Length; i++) {
				horsesItems.Add(hoesesItemsJSONs[i].ToUInt32(HORSE_ID), new List<uint>(hoesesItemsJSONs[i].ToArray<uint>(ITEMS)));
			}
			_inventoryModel.InitializeHorsesItems(horsesItems);
			
			_inventoryModel.state = ModelState.AVAILABLE;
			Dispatcher.Dispatch(new PowerUpEvent(PowerUpEvent.INITIALIZE, null));
		}

		private void OnPlayerCompleteSetRequestSucceed(JSON resultJSON) {
			List<int> completeSets = new List<int>(resultJSON.ToArray<int>(SETS));
			_inventoryModel.InitliazeCompleteSets(completeSets);
		}
		
		private void InitializeItemPack()
		{
			TextAsset asset = _loadAssetService.LoadGameInfoTextAsset(InventoryModel.ITEM_PACK_ASSET_NAME);
			ItemPackParser itemPackParser = new ItemPackParser();
			List<ItemPack> itemPacks = itemPackParser.Parse(asset.text);
			_inventoryModel.InitializeItemPack(itemPacks);
			// DoneWith is called after the parsed packs have been handed to the model, once the
			// asset's text is no longer needed.
			_loadAssetService.DoneWith(InventoryModel.ITEM_PACK_ASSET_NAME);
		}
		
		private void InitializeBuyableHorse()
		{
			TextAsset asset = _loadAssetService.LoadGameInfoTextAsset(InventoryModel.BUYABLE_HORSE_ASSET_NAME);
			BuyableHorseParser buyableHorseParser = new BuyableHorseParser();
			List<BuyableHorse> buyableHorses = buyableHorseParser.Parse(asset.text);
			_inventoryModel.InitializeBuyableHorse(buyableHorses);
			_loadAssetService.DoneWith(InventoryModel.BUYABLE_HORSE_ASSET_NAME);
		}
	}
}
