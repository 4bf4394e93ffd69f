using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Turns the shaders' light-probe sampling on or off.
	/// </summary>
	public class LightProbeSupportController : AbstractController
	{
		public override void Execute()
		{
			GetModel<ShaderModel>().lightProbesSupport = GetEvent<ShaderEvent>().enableFeature;
		}
	}
}
