using Ownion.Controller;

namespace Prisaro.Controller
{
	public class SetPaddockTerrainController : AbstractController
	{
		public override void Execute()
		{
		}
	}
}
