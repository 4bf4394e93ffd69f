using System.Collections.Generic;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class GiftboxOptionController : AbstractController
	{
		private static readonly string OPTIONS = "options";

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
			_parameters[OPTIONS] = GetEvent<MVCEvent<int>>().content.ToString();
			_networkService.SendRequest(NetworkRouteName.GIFT_OPTIONS, new object[] { _userModel.playerId }, _parameters);
		}
	}
}
