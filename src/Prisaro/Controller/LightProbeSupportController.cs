using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class LightProbeSupportController : AbstractController
	{
		public override void Execute()
		{
			GetModel<ShaderModel>().lightProbesSupport = GetEvent<ShaderEvent>().enableFeature;
		}
	}
}
