using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class ChangePersonalityStampController : AbstractController
	{
		private NetworkService _networkService;

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			HorseEvent horseEvent = GetEvent<HorseEvent>();
			Horse horse = horseEvent.horse;
			int stamp = (int)horseEvent.stamp;
			if (!horse.HasPersonalityStamp(stamp) && horse.HasPersonalityStampSlotAvailable())
			{
				horse.stampMask |= stamp;
				Dictionary<string, string> parameters = new Dictionary<string, string>();
				parameters[HorseParser.STAMP_MASK] = horse.stampMask.ToString();
				_networkService.SendRequest(NetworkRouteName.HORSE_UPDATE, new object[] { horse.id }, parameters);
			}
			Dispatcher.BroadcastDown(evt);
		}
	}
}
