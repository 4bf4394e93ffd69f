using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class SwitchStableHorsesController : AbstractController
	{
		private NetworkService _networkService;
		private HorsesModel _horsesModel;
		private UserModel _userModel;

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_horsesModel = GetModel<HorsesModel>();
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			StableEvent stableEvent = GetEvent<StableEvent>();
			List<uint> horseIds = stableEvent.switchedHorsesIdList;
			for (int i = 0; i < horseIds.Count; i++)
			{
				Horse horse = _horsesModel.GetHorseById(horseIds[i]);
				horse.isInPaddock = !horse.isInPaddock;
				Dictionary<string, string> parameters = new Dictionary<string, string>();
				parameters[HorseParser.IN_PADDOCK] = horse.isInPaddock.ToString();
				_networkService.SendRequest(NetworkRouteName.HORSE_UPDATE, new object[] { horse.id }, parameters);
			}

			if (stableEvent.changeCurrentHorse)
			{
				_horsesModel.currentHorseId = stableEvent.newCurrentHorse;
				_userModel.activeHorseId = (int)_horsesModel.currentHorseId;
			}

			_horsesModel.stableUpdated.Execute(true);
		}
	}
}
