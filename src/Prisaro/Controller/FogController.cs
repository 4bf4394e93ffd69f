using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Sets the scene's fog to the event's parameters.
	/// </summary>
	public class FogController : AbstractController
	{
		public override void Execute()
		{
			GetModel<EnvironmentFxModel>().fog = GetEvent<FogEvent>().parameters;
		}
	}
}
