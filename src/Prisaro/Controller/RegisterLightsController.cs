using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class RegisterLightsController : AbstractController
	{
		public override void Execute()
		{
			LightEvent lightEvent = GetEvent<LightEvent>();
			if (lightEvent.lights != null)
			{
				GetModel<LightModel>().RegisterLights(lightEvent.lightId, lightEvent.lights);
			}
		}
	}
}
