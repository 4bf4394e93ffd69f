using Json.Parser;
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class ScratchTicketScratchedController : AbstractController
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
			_networkService.SendRequest(NetworkRouteName.SCRATCHTICKET_SCRATCHED, new object[] { _userModel.playerId }, RewardGivenHandler);
		}

		private void RewardGivenHandler(JSON json)
		{
			_currencyModel.SetSoftCurrency(json.ToInt(CurrencyModel.SOFT_CURRENCY), SourceType.SCRATCH_REWARD);
			_currencyModel.SetHardCurrency(json.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.SCRATCH_REWARD);
			_scratchTicketModel.allScratched.Execute(true);
		}
	}
}
