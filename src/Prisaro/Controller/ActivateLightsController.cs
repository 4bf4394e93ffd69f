using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ActivateLightsController : AbstractController
	{
		public override void Execute()
		{
			GetModel<LightModel>().ActivateLights(GetEvent<LightEvent>().lightId);
		}
	}
}
