/*
 * Pays to refresh the cyclic store. It locks the store and calls the refresh route for the player.
 * On success it sets hard currency from the reply, parses the new item list from the same reply,
 * stores it and signals cyclicStoreRefreshed with it. The parameters dictionary is sent empty.
 */
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Parser;
using Prisaro.Type.Enum;
using Ownion.Controller;
using Json.Parser;
using System.Collections.Generic;
using Prisaro.Event;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class RefreshCyclicItemsController : AbstractController
	{
		private NetworkService _networkService;

		private CurrencyModel _currencyModel;

		private StoreModel _storeModel;

		private UserModel _userModel;

		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public RefreshCyclicItemsController()
		{
		
		}

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_currencyModel = GetModel<CurrencyModel>();
			_storeModel = GetModel<StoreModel>();
			_userModel = GetModel<UserModel>();
		}

		public override void Reset()
		{
		
		}

		public override void Execute()
		{
			_storeModel.areStoreItemsLocked = true;

			_networkService.SendRequest(NetworkRouteName.SHOPITEM_REFRESH, new object[] { _userModel.playerId }, _parameters, RefreshSuccessHandler, null, string.Empty);
		}

		private void RefreshSuccessHandler(JSON resultJSON)
		{
			_currencyModel.SetHardCurrency(resultJSON.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.CYCLIC_SHOP_REFRESH);

			// One reply carries both the new currency total and the items, so it updates both
			// models.
			List<StoreItem> storeItems = CyclicStoreItemParser.Parse(resultJSON);

			_storeModel.cyclicStoreItems = storeItems;
			_storeModel.cyclicStoreRefreshed.Execute(storeItems);
			Dispatcher.BroadcastDown(evt);
			// The store is unlocked last, after the signal's listeners and the broadcast have run.
			_storeModel.areStoreItemsLocked = false;
		}
	}
}
