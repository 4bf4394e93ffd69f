using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller.Customization
{
	public class CustomizationShadersInitializationController : AbstractController
	{
		public override void Execute()
		{
			GetModel<ShaderModel>().shadersInitialized = true;
		}
	}
}
