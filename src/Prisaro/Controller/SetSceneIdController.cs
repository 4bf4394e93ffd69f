using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Sets the map of the running scene.
	/// </summary>
	public class SetSceneIdController : AbstractController
	{
		public override void Execute()
		{
			GetModel<MapModel>().sceneId = GetEvent<MVCEvent<int>>().content;
		}
	}
}
