using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class AddHorsesController : AbstractController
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
			List<Horse> horses = HorseParser.Parse(GetEvent<MVCEvent<JSON[]>>().content);
			for (int i = 0; i < horses.Count; i++)
			{
				_horsesModel.AddHorse(horses[i]);
				Dictionary<string, string> parameters = new Dictionary<string, string>();
				parameters[HorseParser.IN_PADDOCK] = horses[i].isInPaddock.ToString();
				_networkService.SendRequest(NetworkRouteName.HORSE_UPDATE, new object[] { horses[i].id }, parameters);
			}
		}
	}
}
