using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class PurchaseScratchTicketController : AbstractController
	{
		private ScratchTicketModel _scratchTicketModel;
		private CurrencyModel _currencyModel;
		private UserModel _userModel;
		private NetworkService _networkService;

		public override void CreationComplete()
		{
			_scratchTicketModel = GetModel<ScratchTicketModel>();
			_currencyModel = GetModel<CurrencyModel>();
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			ScratchTicketEvent purchase = GetEvent<ScratchTicketEvent>();
			if (!purchase.isInAppPurchase)
			{
				_networkService.SendRequest(NetworkRouteName.SCRATCHTICKET_PURCHASE, new object[] { _userModel.playerId }, json => ScratchTicketPurchasedHandler(json, false), PurchaseRefusedHandler);
			}
			else
			{
				_networkService.SendRequest(NetworkRouteName.SCRATCHTICKET_PURCHASE, new object[] { _userModel.playerId }, InventoryTransactionService.Parameters(purchase.transaction), json => ScratchTicketPurchasedHandler(json, true), PurchaseRefusedHandler);
			}
		}

		private void ScratchTicketPurchasedHandler(JSON json, bool isGolden)
		{
			_scratchTicketModel.reward = ScratchTicketRewardParser.Parse(json.ToJSON("reward"));
			json.ToArray<int>("timers").CopyTo(_scratchTicketModel.timers, 0);
			_currencyModel.SetSoftCurrency(json.ToInt(CurrencyModel.SOFT_CURRENCY), SourceType.SCRATCH_PURCHASE);
			_scratchTicketModel.purchased.Execute(isGolden);
			if (isGolden)
			{
				GetService<MSDKPrimaryStoreService>().ConsumeTransaction();
			}
		}

		private void PurchaseRefusedHandler(bool error)
		{
			_scratchTicketModel.purchaseRefused.Execute(0);
		}
	}
}
