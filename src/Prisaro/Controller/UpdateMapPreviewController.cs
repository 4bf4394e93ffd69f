using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class UpdateMapPreviewController : AbstractController
	{
		public override void Execute()
		{
			GetModel<MapModel>().previewSceneId = GetEvent<MVCEvent<int>>().content;
		}
	}
}
