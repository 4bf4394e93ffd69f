/*
 * Reports a completed store transaction for the current timed pack to the server, then grants the
 * pack to the player. Execute stores the transaction on the model and resolves the pack from
 * currentPlayerTimedPack, which CheckTimedPackController set when it showed the offer. It then
 * posts the pack id, transaction id, price and currency. On success it pops the top popup,
 * notifies purchased listeners and removes the current player pack. The items are added only after
 * the loading popup hides.
 */
using System.Collections.Generic;
using Json.Parser;
using UIManager;
using UnityEngine;
using Ownion.Controller;
using Ownion.Event;
using Ownion.Log;
using Ownion.Model;
using Ownion.Notifier;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class PurchaseTimedPackController : AbstractController
	{
		private TimedPackModel _timedPackModel;
		private InventoryModel _inventoryModel;
		private StartingApplicationModel _startingApplicationModel;
		private UserModel _userModel;
		private NetworkService _networkService;
		
		/// <summary>
		/// Reused across runs: VERB is set once to POST, and the four purchase keys are overwritten
		/// on each Execute.
		/// </summary>
		Dictionary<string, string> _parameters = new Dictionary<string, string>();

		private TimedPack _timedPack;

		private static readonly string TIMED_PACK_ID = "timed_pack_id";
		private static readonly string TRANSACTION_ID = "transaction_id";
		private static readonly string PRICE = "price";
		private static readonly string CURRENCY = "currency";

		public override void CreationComplete()
		{
			_timedPackModel = GetModel<TimedPackModel>();
			_networkService = GetService<NetworkService>();
			_inventoryModel = GetModel<InventoryModel>();
			_startingApplicationModel = GetModel<StartingApplicationModel>();
			_userModel = GetModel<UserModel>();

			_parameters[NetworkHttpService.VERB] = NetworkRestfulVerb.POST.ToString();
		}

		public override void Execute()
		{
			TimedPackEvent evt = GetEvent<TimedPackEvent>();
			InventoryTransaction transaction = evt.transaction;
			_timedPackModel.currentInventoryTransaction = transaction;
			// Requires currentPlayerTimedPack to be set, which happens when the timed pack popup
			// is opened for a pack.
			_timedPack = _timedPackModel.GetTimedPackById(_timedPackModel.currentPlayerTimedPack.timedPackId);
			_parameters[TIMED_PACK_ID] = _timedPack.id.ToString();
			_parameters[TRANSACTION_ID] = transaction.id;
			_parameters[PRICE] = transaction.price.ToString();
			_parameters[CURRENCY] = transaction.currency;

			_networkService.SendRequest(NetworkRouteName.SHOPITEM_PURCHASETIMEDPACK, 
				new object[] { _userModel.playerId }, 
				_parameters,
				TimedPackPurchaseSuccessHandler);
		}

		private void TimedPackPurchaseSuccessHandler(JSON json)
		{
			Debug.Log("TimedPackPurchaseSuccessHandler");
			PopupManager.instance.PopView();
			// Waits for the loading popup to hide. Other popups hiding are ignored, and the
			// handler stays bound until that happens.
			PopupManager.instance.popupHidden.Bind(PopupHiddenHandler);
			_timedPackModel.purchased.Execute(true);
			_timedPackModel.RemoveCurrentPlayerTimedPack();
		}

		private void PopupHiddenHandler(int popupId)
		{
			if (popupId == PopupId.LOADING_POPUP)
			{
				PopupManager.instance.popupHidden.Unbind(PopupHiddenHandler);
				if (_startingApplicationModel.state != ModelState.READY)
				{
					// During start-up the model is flagged that a timed pack was consumed, instead
					// of relying only on the inventory path.
					_startingApplicationModel.consumeATimedPack = true;
				}
				// The waiting-pack counter is raised before one instance of the pack's item pack
				// is added with SHOP as its source.
				_inventoryModel.countOfPackWaitingToBeConsumed++;
				_inventoryModel.AddPlayerItem(_timedPack.itemPackId, SourceType.SHOP, 1);
			}
		}

		public override void Reset()
		{
		}
	}
}
