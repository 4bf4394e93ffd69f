using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class DiscardGiftController : AbstractController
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
			uint giftId = GetEvent<GiftBoxEvent>().giftId;
			_networkService.SendRequest(NetworkRouteName.GIFT_DISCARD, new object[] { _userModel.playerId, giftId }, _parameters);
		}
	}
}
