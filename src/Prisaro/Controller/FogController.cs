using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class FogController : AbstractController
	{
		public override void Execute()
		{
			GetModel<EnvironmentFxModel>().fog = GetEvent<FogEvent>().parameters;
		}
	}
}
