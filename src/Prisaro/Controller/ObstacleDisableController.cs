using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ObstacleDisableController : AbstractController
	{
		public override void Execute()
		{
			GetModel<ObstacleModel>().DisableCurrent();
		}
	}
}
