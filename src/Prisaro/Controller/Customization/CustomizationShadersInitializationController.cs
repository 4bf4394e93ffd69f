using Ownion.Controller;

namespace Prisaro.Controller.Customization
{
	public class CustomizationShadersInitializationController : AbstractController
	{
		public override void Execute()
		{
		}
	}
}
