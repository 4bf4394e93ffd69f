using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Adds the event's lights to the set it names.
	/// </summary>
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
