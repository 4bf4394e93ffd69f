using Ownion.Controller;

namespace Prisaro.Controller
{
	public class SceneRenderingInitializationController : AbstractController
	{
		public override void Execute()
		{
		}
	}
}
