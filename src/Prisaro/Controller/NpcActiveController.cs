using Ownion.Controller;

namespace Prisaro.Controller
{
	public class NpcActiveController : AbstractController
	{
		public override void Execute()
		{
		}
	}
}
