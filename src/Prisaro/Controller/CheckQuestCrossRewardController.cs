using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class CheckQuestCrossRewardController : AbstractController
	{
		private UserModel _userModel;
		private NetworkService _networkService;
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			int questId = GetEvent<MVCEvent<int>>().content;
			_networkService.SendRequest(NetworkRouteName.CROSS_REWARD_CLAIM, new object[] { _userModel.playerId, questId }, _parameters, CrossRewardReceivedHandler);
		}

		private void CrossRewardReceivedHandler(JSON json)
		{
			Dispatcher.Dispatch(new MVCEvent<JSON[]>(CrossRewardEvent.CROSS_REWARD_INITIALIZATION, json.ToArray<JSON>(CheckCrossRewardController.CROSS_REWARDS)));
		}
	}
}
