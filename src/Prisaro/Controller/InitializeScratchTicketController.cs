using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class InitializeScratchTicketController : AbstractController
	{
		private ScratchTicketModel _scratchTicketModel;
		private UserModel _userModel;
		private NetworkService _networkService;

		public override void CreationComplete()
		{
			_scratchTicketModel = GetModel<ScratchTicketModel>();
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			_networkService.SendRequest(NetworkRouteName.SCRATCHTICKET_INDEX, new object[] { _userModel.playerId }, ScratchTicketReceivedHandler);
		}

		private void ScratchTicketReceivedHandler(JSON json)
		{
			_scratchTicketModel.rewards = ScratchTicketRewardParser.Parse(new List<JSON>(json.ToArray<JSON>("rewards")));
			_scratchTicketModel.silverTicketSoftCurrencyPrice = json.ToInt("silver_price");
			_scratchTicketModel.timerDuration = json.ToInt("timer_duration");
			int[] timers = json.ToArray<int>("timers");
			timers.CopyTo(_scratchTicketModel.timers, 0);
			_scratchTicketModel.ready = true;
		}
	}
}
