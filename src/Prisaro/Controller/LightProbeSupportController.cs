using Ownion.Controller;

namespace Prisaro.Controller
{
	public class LightProbeSupportController : AbstractController
	{
		public override void Execute()
		{
		}
	}
}
