/*
 * Requests the cyclic store item list for the current player and stores the parsed list in the
 * store model. CreationComplete must run before Execute, because it resolves the models and
 * network service used there. The store-items lock flag is set while the request is pending and
 * cleared by either callback.
 */
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Parser;
using Ownion.Controller;
using Json.Parser;

namespace Prisaro.Controller
{
	public class GetCyclicItemsController : AbstractController
	{
		private StoreModel _storeModel;

		private UserModel _userModel;

		private NetworkService _networkService;

		public GetCyclicItemsController()
		{
		
		}

		public override void CreationComplete()
		{
			_storeModel = GetModel<StoreModel>();
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Reset()
		{
		
		}

		public override void Execute()
		{
			_storeModel.areStoreItemsLocked = true;

			_networkService.SendRequest(Type.NetworkRouteName.SHOP_CYCLIC_INDEX, new object[] { _userModel.playerId }, OnGetCyclicItemsRequestSucceed, OnGetCyclicItemsRequestFailed, string.Empty);
		}

		private void OnGetCyclicItemsRequestSucceed(JSON resultJSON)
		{
			_storeModel.cyclicStoreItems = CyclicStoreItemParser.Parse(resultJSON);
			_storeModel.areStoreItemsLocked = false;
			Dispatcher.BroadcastDown(evt);
		}

		/// <summary>
		/// On failure the previous cyclicStoreItems list is left unchanged, and only the lock is
		/// released.
		/// </summary>
		private void OnGetCyclicItemsRequestFailed(bool error)
		{
			_storeModel.areStoreItemsLocked = false;
		}
	}
}
