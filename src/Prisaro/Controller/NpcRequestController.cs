using Ownion.Controller;

namespace Prisaro.Controller
{
	public class NpcRequestController : AbstractController
	{
		public override void Execute()
		{
		}
	}
}
