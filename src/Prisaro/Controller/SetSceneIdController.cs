using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class SetSceneIdController : AbstractController
	{
		public override void Execute()
		{
			GetModel<MapModel>().sceneId = GetEvent<MVCEvent<int>>().content;
		}
	}
}
