using Ownion.Context;
using OwnionPerf.Type;
using Prisaro.Model;

namespace OwnionPerf.Context
{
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
