using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro
{
	public class DailyRewardCheckController : AbstractController
	{
		private static readonly string DAY = "day";

		private DailyRewardModel _dailyRewardModel;
		private CurrencyModel _currencyModel;
		private UserModel _userModel;
		private StartingApplicationModel _startingApplicationModel;
		private NetworkService _networkService;
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public override void CreationComplete()
		{
			_dailyRewardModel = GetModel<DailyRewardModel>();
			_currencyModel = GetModel<CurrencyModel>();
			_userModel = GetModel<UserModel>();
			_startingApplicationModel = GetModel<StartingApplicationModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			_networkService.SendRequest(NetworkRouteName.DAILY_REWARD_CLAIM, new object[] { _userModel.playerId }, _parameters, DailyRewardClaimedHandler, DailyRewardErrorHandler);
		}

		private void DailyRewardClaimedHandler(JSON json)
		{
			int day = json.ToInt(DAY);
			if (day >= (int)DailyRewardDayEnum.DAY_1)
			{
				_dailyRewardModel.dailyRewardCollectedDay = day;
				_currencyModel.SetSoftCurrency(json.ToInt(CurrencyModel.SOFT_CURRENCY), SourceType.DAILY_REWARD);
				_currencyModel.SetHardCurrency(json.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.DAILY_REWARD);
			}
			Next();
		}

		private void DailyRewardErrorHandler(bool error)
		{
			Next();
		}

		private void Next()
		{
			if (_startingApplicationModel.state != ModelState.READY)
			{
				Dispatcher.Dispatch(new MVCEvent(StartingApplicationEvent.DEQUEUE_START_EVENT));
			}
		}
	}
}
