using System.Collections.Generic;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class UpdateHorseConfidenceController : AbstractController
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
			Horse horse = _horsesModel.GetCurrentHorse();
			int confidence = horse.confidence + (GetEvent<MVCEvent<bool>>().content ? 1 : -1);
			confidence = confidence < 0 ? 0 : (confidence > Horse.MAX_CONFIDENCE ? Horse.MAX_CONFIDENCE : confidence);
			if (confidence != horse.confidence)
			{
				horse.confidence = confidence;
				Dictionary<string, string> parameters = new Dictionary<string, string>();
				parameters[HorseParser.CONFIDENCE] = horse.confidence.ToString();
				_networkService.SendRequest(NetworkRouteName.HORSE_UPDATE, new object[] { horse.id }, parameters);
			}
		}
	}
}
