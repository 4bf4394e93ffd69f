using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ObstacleBreakController : AbstractController
	{
		public override void Execute()
		{
			GetModel<ObstacleModel>().BreakCurrent();
		}
	}
}
