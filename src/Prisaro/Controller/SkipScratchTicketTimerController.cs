using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class SkipScratchTicketTimerController : AbstractController
	{
		private ScratchTicketModel _scratchTicketModel;
		private CurrencyModel _currencyModel;
		private UserModel _userModel;
		private NetworkService _networkService;
		private bool _isGolden;

		public override void CreationComplete()
		{
			_scratchTicketModel = GetModel<ScratchTicketModel>();
			_currencyModel = GetModel<CurrencyModel>();
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			_isGolden = GetEvent<ScratchTicketEvent>().isInAppPurchase;
			_networkService.SendRequest(NetworkRouteName.SCRATCHTICKET_TIMER_SKIP, new object[] { _userModel.playerId, _isGolden ? 0 : 1 }, TimerSkippedHandler);
		}

		private void TimerSkippedHandler(JSON json)
		{
			json.ToArray<int>("timers").CopyTo(_scratchTicketModel.timers, 0);
			_currencyModel.SetHardCurrency(json.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.SCRATCH_SKIP_TIMER);
			_scratchTicketModel.timerSkipped.Execute(_isGolden);
		}
	}
}
