using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Disables the obstacle being jumped, so that it is jumped once, and tells whether it was cleared.
	/// </summary>
	public class ObstacleDisableController : AbstractController
	{
		public override void Execute()
		{
			GetModel<ObstacleModel>().DisableCurrent();
		}
	}
}
