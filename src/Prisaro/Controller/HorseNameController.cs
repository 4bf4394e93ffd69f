using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class HorseNameController : AbstractController
	{
		private NetworkService _networkService;

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			HorseEvent horseEvent = GetEvent<HorseEvent>();
			horseEvent.horse.name = horseEvent.horseName;
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters[HorseParser.NAME] = horseEvent.horseName;
			_networkService.SendRequest(NetworkRouteName.HORSE_UPDATE, new object[] { horseEvent.horse.id }, parameters);
		}
	}
}
