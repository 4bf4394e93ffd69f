using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class UpgradeTierController : AbstractController
	{
		private NetworkService _networkService;
		private HorsesModel _horsesModel;

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_horsesModel = GetModel<HorsesModel>();
		}

		public override void Execute()
		{
			Horse horse = _horsesModel.GetCurrentPaddockHorse();
			if (horse.tier < Horse.MAX_TIER)
			{
				horse.tier++;
				Dictionary<string, string> parameters = new Dictionary<string, string>();
				parameters[HorseParser.TIER] = horse.tier.ToString();
				_networkService.SendRequest(NetworkRouteName.HORSE_UPDATE, new object[] { horse.id }, parameters);
			}
			Dispatcher.BroadcastDown(evt);
		}
	}
}
