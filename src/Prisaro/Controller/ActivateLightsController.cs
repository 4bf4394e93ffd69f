using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Lights the set of lights the event names and puts out the others.
	/// </summary>
	public class ActivateLightsController : AbstractController
	{
		public override void Execute()
		{
			GetModel<LightModel>().ActivateLights(GetEvent<LightEvent>().lightId);
		}
	}
}
