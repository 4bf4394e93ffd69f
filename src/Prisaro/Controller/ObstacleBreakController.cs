using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Breaks the obstacle the player failed to jump: its jump counts as failed.
	/// </summary>
	public class ObstacleBreakController : AbstractController
	{
		public override void Execute()
		{
			GetModel<ObstacleModel>().BreakCurrent();
		}
	}
}
