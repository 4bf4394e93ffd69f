using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class CheckCrossRewardController : AbstractController
	{
		public static readonly string CROSS_REWARDS = "cross_rewards";

		private UserModel _userModel;
		private StartingApplicationModel _startingApplicationModel;
		private NetworkService _networkService;

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
			_startingApplicationModel = GetModel<StartingApplicationModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			_networkService.SendRequest(NetworkRouteName.CROSS_REWARD_INDEX, new object[] { _userModel.playerId }, CrossRewardsReceivedHandler, CrossRewardsErrorHandler);
		}

		private void CrossRewardsReceivedHandler(JSON json)
		{
			Dispatcher.Dispatch(new MVCEvent<JSON[]>(CrossRewardEvent.CROSS_REWARD_INITIALIZATION, json.ToArray<JSON>(CROSS_REWARDS)));
			Next();
		}

		private void CrossRewardsErrorHandler(bool error)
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
