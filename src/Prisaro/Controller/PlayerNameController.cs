using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class PlayerNameController : AbstractController
	{
		private static readonly string NAME = "name";

		private NetworkService _networkService;
		private UserModel _userModel;
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			_userModel.playerName = GetEvent<UserEvent>().playerName;
			_parameters[NAME] = _userModel.playerName;
			_networkService.SendRequest(NetworkRouteName.PLAYER_UPDATE, new object[] { _userModel.playerId }, _parameters);
		}
	}
}
