using Assets.Source.Type.Enum;
using Json.Parser;
using Ownion.Controller;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class InitializeHiddenCollectibleTimersController : AbstractController
	{
		public override void Execute()
		{
			InitHiddenCollectibleEvent initEvent = GetEvent<InitHiddenCollectibleEvent>();
			HiddenCollectibleModel hiddenCollectibleModel = GetModel<HiddenCollectibleModel>();
			hiddenCollectibleModel.collectTimes.Clear();
			foreach (JSON timer in initEvent.hiddenCollectibleTimers)
			{
				hiddenCollectibleModel.collectTimes[timer.ToInt("hidden_collectible_id")] = timer.ToInt("collected_at");
			}
			hiddenCollectibleModel.hiddenCollectibleResetTimeStamp = initEvent.hiddenCollectibleResetTimestamp;
			foreach (MapEnum map in MapModel.MAP_NAMES.Keys)
			{
				Dispatcher.Dispatch(new QuestEvent(QuestEvent.INIT_HIDDEN_COLLECTIBLES, map));
			}
			hiddenCollectibleModel.state = ModelState.READY;
		}
	}
}
