using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class UpdateHorseSkillPointController : AbstractController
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
			horse.speedSkillPoint += horseEvent.deltaSpeed;
			horse.jumpSkillPoint += horseEvent.deltaJump;
			horse.staminaSkillPoint += horseEvent.deltaStamina;

			if (horseEvent.synchronize)
			{
				Dictionary<string, string> parameters = new Dictionary<string, string>();
				parameters[HorseParser.SKILLPOINTS] = HorseParser.WriteSkillPoints(horse);
				_networkService.SendRequest(NetworkRouteName.HORSE_UPDATE, new object[] { horse.id }, parameters);
				horse.dirty = false;
			}
			else
			{
				horse.dirty = true;
			}
		}
	}
}
