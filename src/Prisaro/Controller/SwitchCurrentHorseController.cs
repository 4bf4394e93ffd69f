using System.Collections.Generic;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class SwitchCurrentHorseController : AbstractController
	{
		private static readonly string ACTIVE_HORSE_ID = "active_horse_id";

		private NetworkService _networkService;
		private HorsesModel _horsesModel;
		private UserModel _userModel;
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_horsesModel = GetModel<HorsesModel>();
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			_horsesModel.currentHorseId = GetEvent<MVCEvent<uint>>().content;
			_userModel.activeHorseId = (int)_horsesModel.currentHorseId;
			GetModel<PlayerModel>().currentHorse = _horsesModel.GetCurrentHorse();
			Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.UPDATE_STATS, true));
			_parameters[ACTIVE_HORSE_ID] = _horsesModel.currentHorseId.ToString();
			_networkService.SendRequest(NetworkRouteName.PLAYER_UPDATE, new object[] { _userModel.playerId }, _parameters);
		}
	}
}
