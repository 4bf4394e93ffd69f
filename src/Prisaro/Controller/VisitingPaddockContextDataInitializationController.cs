using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;
using UIManager;

namespace Prisaro.Controller
{
	public class VisitingPaddockContextDataInitializationController : AbstractController
	{
		private static readonly string PLAYER = "player";
		private static readonly string HORSES = "horses";
		private static readonly string ITEMS = "items";
		private static readonly string METRICS = "metrics";
		private static readonly string MAP = "map";
		private static readonly string ACTIVE_HORSE_ID = "active_horse_id";

		private NetworkService _networkService;
		private ApplicationModel _applicationModel;
		private InventoryModel _inventoryModel;
		private VisitingPaddockModel _visitingPaddockModel;

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_applicationModel = GetModel<ApplicationModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_visitingPaddockModel = GetModel<VisitingPaddockModel>();
		}

		public override void Execute()
		{
			_networkService.SendRequest(NetworkRouteName.PLAYER_PADDOCK, new object[] { _applicationModel.visitedPlayerId }, PaddockReceivedHandler, PaddockNotFoundHandler);
		}

		private void PaddockReceivedHandler(JSON json)
		{
			JSON[] horses = json.ToArray<JSON>(HORSES);
			_visitingPaddockModel.equippedItems.Clear();
			for (int i = 0; i < horses.Length; i++)
			{
				Dictionary<ItemSubCategoryType, uint> equipped = new Dictionary<ItemSubCategoryType, uint>();
				foreach (uint itemId in horses[i].ToArray<uint>(ITEMS))
				{
					Item item = _inventoryModel.GetItemById(itemId);
					if (item != null)
					{
						equipped[item.subCategory] = itemId;
					}
				}
				_visitingPaddockModel.equippedItems[horses[i].ToUInt32(HorseParser.ID)] = equipped;
			}
			JSON player = json.ToJSON(PLAYER);
			_visitingPaddockModel.playerId = _applicationModel.visitedPlayerId;
			_visitingPaddockModel.playerName = player.ToString("name");
			_visitingPaddockModel.Initialize(HorseParser.Parse(horses), player.ToUInt32(ACTIVE_HORSE_ID));
			Dispatcher.Dispatch(new MetricEvent(MetricEvent.RECEIVE_VISITING_JSON, json.ToArray<JSON>(METRICS)));
			Dispatcher.Dispatch(new LoadPaddockTerrainEvent(LoadPaddockTerrainEvent.LOAD_TERRAIN, player.ToInt(MAP)));
			_visitingPaddockModel.paddockVisited.Execute(_applicationModel.visitedPlayerId);
			Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.PADDOCK));
		}

		private void PaddockNotFoundHandler(bool error)
		{
			PopupManager.instance.PushView((int)PopUpNames.INFORMATIVE_NETWORK).validateSignal.Bind(GoHomeHandler);
		}

		private void GoHomeHandler(int popupId)
		{
			PopupManager.instance.PopView();
			Dispatcher.Dispatch(new LoadingSceneEvent(LoadingSceneEvent.LOAD_CURRENT_MAP_SCENE));
		}
	}
}
