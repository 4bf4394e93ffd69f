using Ownion.Context;
using OwnionPerf.Type;
using Prisaro.Model;

namespace OwnionPerf.Context
{
	/// <summary>
	/// Gives the scene's performance library to the rendering model, which picks this device's parameters from it.
	/// </summary>
	public class PerfExtension : AbstractContextExtension
	{
		private PerformanceParameterLibrary _library;

		public PerfExtension(PerformanceParameterLibrary library)
		{
			_library = library;
		}

		public override void BindExtensionModels()
		{
			BindModelAsSingleton<SceneRenderingModel>();
			context.GetModel<SceneRenderingModel>().library = _library;
		}
	}
}
