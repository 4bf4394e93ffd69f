using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Assets.Source.Controller.Competition
{
	public class UnlockCompetitionController : AbstractController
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
			_networkService.SendRequest(NetworkRouteName.PLAYER_COMPETITION_UNLOCK, new object[] { _userModel.playerId, _competitionId }, CompetitionUnlockedHandler, null, string.Empty);
		}

		private void CompetitionUnlockedHandler(JSON json)
		{
			_currencyModel.SetHardCurrency(json.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.COMPETITION_UNLOCK);
		}
	}
}
