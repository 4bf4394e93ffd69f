using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class CutSceneController : AbstractController
	{
		public override void Execute()
		{
			MapEvent mapEvent = GetEvent<MapEvent>();
			Agent agent;
			if (!GetModel<MapModel>().cutScene.TryGetValue(mapEvent.cutSceneId, out agent))
			{
				return;
			}
			if (evt.id == MapEvent.PLAY_CUTSCENE)
			{
				agent.GetModule<BlackboardModule>().data.Set("LockCamera", mapEvent.lockCamera);
				agent.GetModule<CutSceneModule>().Play();
			}
			else
			{
				agent.GetModule<BlackboardModule>().data.Set("LockCamera", false);
			}
			Dispatcher.BroadcastDown(evt);
		}
	}
}
