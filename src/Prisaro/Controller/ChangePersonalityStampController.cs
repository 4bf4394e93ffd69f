using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;
using QuestTool.Enum;
using QuestTool.Quest.PersonalityStamp;

namespace Prisaro.Controller
{
	public class ChangePersonalityStampController : AbstractController
	{
		private static readonly string BOUGHT = "bought";
		private NetworkService _networkService;
		private CurrencyModel _currencyModel;
		private QuestModel _questModel;

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_currencyModel = GetModel<CurrencyModel>();
			_questModel = GetDuplicate<QuestModel>(GetModel<ApplicationModel>().sceneId);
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
				PersonalityStampQuest earned = _questModel.stampQuestActive;
				if (earned == null || earned.stamp != horseEvent.stamp || earned.state != QuestState.SUCCESS)
				{
					parameters[BOUGHT] = true.ToString();
					foreach (PersonalityStampQuest quest in _questModel.stampQuests)
					{
						if (quest.stamp == horseEvent.stamp)
						{
							_currencyModel.AddDeltaToSoftCurrency(-quest.softCost, SourceType.PERSONNALITY_STAMP);
						}
					}
				}
				_networkService.SendRequest(NetworkRouteName.HORSE_UPDATE, new object[] { horse.id }, parameters);
			}
			Dispatcher.BroadcastDown(evt);
		}
	}
}
