using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class GenderController : AbstractController
	{
		private static readonly string GENDER = "gender";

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
			_userModel.genderId = GetEvent<GenderEvent>().genderId;
			_parameters[GENDER] = _userModel.genderId.ToString();
			_networkService.SendRequest(NetworkRouteName.PLAYER_UPDATE, new object[] { _userModel.playerId }, _parameters);
		}
	}
}
