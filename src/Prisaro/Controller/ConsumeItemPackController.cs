using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class ConsumeItemPackController : AbstractController
	{
		public static readonly string ITEM_PACK_ID = "item_pack_id";
		private static readonly string HORSES = "horses";

		private NetworkService _networkService;
		private CurrencyModel _currencyModel;
		private InventoryModel _inventoryModel;
		private StoreModel _storeModel;
		private StartingApplicationModel _startingApplicationModel;
		private UserModel _userModel;

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_currencyModel = GetModel<CurrencyModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_storeModel = GetModel<StoreModel>();
			_startingApplicationModel = GetModel<StartingApplicationModel>();
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			ConsumeItemPackEvent packEvent = GetEvent<ConsumeItemPackEvent>();

			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters[ITEM_PACK_ID] = packEvent.itemPack.itemPackId.ToString();

			_networkService.SendRequest(NetworkRouteName.SHOPITEM_CONSUMEPACK, new object[] { _userModel.playerId }, parameters,
				json => ItemPackConsumedHandler(packEvent, json), null, string.Empty);
		}

		private void ItemPackConsumedHandler(ConsumeItemPackEvent packEvent, JSON json)
		{
			ItemPack itemPack = packEvent.itemPack;

			_currencyModel.SetSoftCurrency(json.ToInt(CurrencyModel.SOFT_CURRENCY), SourceType.CONSUME_PACK);
			_currencyModel.SetHardCurrency(json.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.CONSUME_PACK);

			_inventoryModel.RemovePlayerItem(itemPack.itemPackId);
			for (int i = 0; i < itemPack.itemIds.Count; i++)
			{
				_inventoryModel.AddPlayerItem(itemPack.itemIds[i].v0, packEvent.sourceType, (int)itemPack.itemIds[i].v1);
			}
			JSON[] horses = json.ToArray<JSON>(HORSES);
			if (horses.Length > 0)
			{
				Dispatcher.Dispatch(new MVCEvent<JSON[]>(HorseEvent.ADD_HORSES, horses));
			}

			if (_inventoryModel.countOfPackWaitingToBeConsumed > 0)
			{
				_inventoryModel.countOfPackWaitingToBeConsumed--;

				if (_inventoryModel.countOfPackWaitingToBeConsumed == 0)
				{
					Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.ENABLE_ITEM_TRADING));
					_storeModel.areStoreItemsLocked = false;
				}
			}

			// A timed pack bought while the start queue waited on it: once its contents are in, the queue goes on.
			if (_startingApplicationModel.consumeATimedPack)
			{
				_startingApplicationModel.consumeATimedPack = false;
				Dispatcher.Dispatch(new MVCEvent(StartingApplicationEvent.DEQUEUE_START_EVENT));
			}
		}
	}
}
