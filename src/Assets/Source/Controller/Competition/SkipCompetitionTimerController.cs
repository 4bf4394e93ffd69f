using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Assets.Source.Controller.Competition
{
	public class SkipCompetitionTimerController : AbstractController
	{
		private CurrencyModel _currencyModel;
		private UserModel _userModel;
		private NetworkService _networkService;
		private int _competitionId;

		public override void CreationComplete()
		{
			_currencyModel = GetModel<CurrencyModel>();
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			_competitionId = GetEvent<CompetitionEvent>().competitionId;
			_networkService.SendRequest(NetworkRouteName.PLAYER_COMPETITION_TIMER_SKIP, new object[] { _userModel.playerId, _competitionId }, TimerSkippedHandler, null, string.Empty);
		}

		private void TimerSkippedHandler(JSON json)
		{
			_currencyModel.SetHardCurrency(json.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.COMPETITION_SKIP_TIMER);
		}
	}
}
