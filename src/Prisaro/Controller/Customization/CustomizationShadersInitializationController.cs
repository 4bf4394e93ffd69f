using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller.Customization
{
	/// <summary>
	/// Sets up the customization shaders once for the scene.
	/// </summary>
	public class CustomizationShadersInitializationController : AbstractController
	{
		public override void Execute()
		{
			GetModel<ShaderModel>().shadersInitialized = true;
		}
	}
}
