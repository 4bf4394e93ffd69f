/*
 * Asks the server to unlock the player's next cyclic store item, then updates hard currency and
 * each item's unlock flags from the response. CreationComplete resolves the service and models, so
 * it must run before Execute. The store-items lock flag is set while the request is pending and
 * cleared by either handler.
 */
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Parser;
using Prisaro.Type.Enum;
using Ownion.Controller;
using Json.Parser;
using System.Collections.Generic;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class UnlockCyclicItemController : AbstractController
	{
		private NetworkService _networkService;

		private CurrencyModel _currencyModel;

		private StoreModel _storeModel;

		private UserModel _userModel;

		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public UnlockCyclicItemController()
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

			_networkService.SendRequest(NetworkRouteName.SHOPITEM_UNLOCK, new object[] { _userModel.playerId }, _parameters, UnlockItemSuccessHandler, UnlockItemErrorHandler, string.Empty);
		}

		private void UnlockItemSuccessHandler(JSON resultJSON)
		{
			_currencyModel.SetHardCurrency(resultJSON.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.CYCLIC_SHOP_UNLOCK);

			int lastUnlockedIndex = resultJSON.ToInt("unlocked");


			// With five items and unlocked = 2, items 0–2 get isUnlocked, item 3 becomes
			// unlockable and item 4 does not. With unlocked = -1, item 0 alone is unlockable.
			// Unlocked items keep their existing isUnlockable value.
			for (int i = 0; i < _storeModel.cyclicStoreItems.Count; i++)
			{
				if (i <= lastUnlockedIndex)
				{
					_storeModel.cyclicStoreItems[i].isUnlocked = true;
				}
				else
				{
					_storeModel.cyclicStoreItems[i].isUnlockable = (i == (lastUnlockedIndex + 1));
				}
			}

			Dispatcher.BroadcastDown(evt);
			_storeModel.areStoreItemsLocked = false;
		}

		private void UnlockItemErrorHandler(bool error)
		{
			_storeModel.areStoreItemsLocked = false;
		}
	}
}
