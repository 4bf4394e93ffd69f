/*
 * Sends the currently equipped items to the server when an inventory event asks for a horse, rider
 * or combined player update. Two parameter dictionaries are built once with fixed keys and reused
 * on every request, with only their values overwritten. The first carries the item list alone; the
 * second also carries the current horse's id and name.
 */
using System.Collections.Generic;
using System.Text;

using Ownion.Controller;
using Ownion.Model;

using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Event;
using Prisaro.Type;

using Json.Parser;

namespace Prisaro.Controller {
	public class UpdateInventoryDatabaseController : AbstractController {
		
		private NetworkService _networkService;
		private InventoryModel _inventoryModel;
		private HorsesModel _horsesModel;
		private UserModel _userModel;
		/// <summary>
		/// Shared by the horse and rider updates; only its items value changes between requests.
		/// </summary>
		private Dictionary<string, string> _parameters1 = new Dictionary<string, string>();
		private Dictionary<string, string> _parameters2 = new Dictionary<string, string>();
		
		static readonly string ITEMS = "items";
		static readonly string HORSE_ID = "horse_id";
		static readonly string HORSE_NAME = "horse_name";
		
		public UpdateInventoryDatabaseController() {
		}
		
		public override void CreationComplete ()
		{
			_networkService = GetService<NetworkService>();
			_inventoryModel = GetModel<InventoryModel>();
			_horsesModel = GetModel<HorsesModel>();
			_userModel = GetModel<UserModel>();
			
			_parameters1.Add(ITEMS, string.Empty);
			
			_parameters2.Add(ITEMS, string.Empty);
			_parameters2.Add(HORSE_ID, string.Empty);
			_parameters2.Add(HORSE_NAME, string.Empty);
		}
		public override void Reset () {}
		
		public override void Execute ()
		{
			// The event id selects the update, and ids other than these three do nothing.
			if (evt.id == InventoryEvent.UPDATE_HORSE_INVENTORY_DATABASE) {
				OnUpdateHorseInventoryDatabase(GetEvent<InventoryEvent>().ownerId);
			} else if (evt.id == InventoryEvent.UPDATE_PLAYER_INVENTORY_DATABASE) {
				OnUpdatePlayerInventoryDatabase();
			} else if (evt.id == InventoryEvent.UPDATE_RIDER_INVENTORY_DATABASE) {
				OnUpdateRiderInventoryDatabase();
			}
		}
		
		private void OnUpdateHorseInventoryDatabase(uint horseId) {
			_parameters1[ITEMS] = WriteItems(_inventoryModel.GetEquippedItems(horseId));
			
			_networkService.SendRequest(NetworkRouteName.HORSE_CUSTOMIZATION_UPDATE, new object[]{ horseId }, _parameters1, null, null, string.Empty);
		}
		
		private void OnUpdatePlayerInventoryDatabase() {
			Horse currentHorse = _horsesModel.GetCurrentHorse();
			List<Item> lstItems = new List<Item>();
			// Rider items are listed before the current horse's items in the combined list.
			lstItems.AddRange(_inventoryModel.GetEquippedItems(InventoryModel.RIDER_OWNER_ID));
			lstItems.AddRange(_inventoryModel.GetEquippedItems(currentHorse.id));
			_parameters2[ITEMS] = WriteItems(lstItems);
			
			// The horse id is sent as its decimal string, together with the name from the horses
			// model.
			_parameters2[HORSE_ID] = currentHorse.id.ToString();
			_parameters2[HORSE_NAME] = currentHorse.name;
			
			_networkService.SendRequest(NetworkRouteName.GAME_CUSTOMIZE, new object[]{ _userModel.playerId }, _parameters2, null, null, string.Empty);
		}
		
		private void OnUpdateRiderInventoryDatabase() {
			_parameters1[ITEMS] = WriteItems(_inventoryModel.GetEquippedItems(InventoryModel.RIDER_OWNER_ID));
			
			_networkService.SendRequest(NetworkRouteName.PLAYER_CUSTOMIZATION_UPDATE, new object[]{ _userModel.playerId }, _parameters1, null, null, string.Empty);
		}
		
		/// <summary>
		/// Joins the items' unique ids into a bracketed, comma-separated list. For example, ids 5,
		/// 9 and 12 give [5,9,12], and an empty list gives [].
		/// </summary>
		private string WriteItems(List<Item> items) {
			StringBuilder sb = new StringBuilder();
			sb.Append("[");
			for (int i = 0; i < items.Count; i++) {
				sb.Append(items[i].uniqueId);
				if (i < items.Count - 1) {
					sb.Append(",");
				}
			}
			sb.Append("]");
			
			return sb.ToString();
		}
	}
}
