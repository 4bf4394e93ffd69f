using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using System.Collections.Generic;

namespace Prisaro.Controller
{
	public class ChangeEnableNotificationController : AbstractController
	{
		private static readonly string ENABLE_NOTIFICATION = "enable_notification";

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
			_userModel.enableNotification = GetEvent<MVCEvent<bool>>().content;
			_parameters[ENABLE_NOTIFICATION] = _userModel.enableNotification.ToString();
			_networkService.SendRequest(NetworkRouteName.PLAYER_UPDATE, new object[] { _userModel.playerId }, _parameters);
		}
	}
}
