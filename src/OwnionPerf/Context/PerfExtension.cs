using Ownion.Context;
using OwnionPerf.Type;
using Prisaro.Model;

namespace OwnionPerf.Context
{
	public class PerfExtension : AbstractContextExtension
	{
		public PerfExtension(PerformanceParameterLibrary library)
		{
		}

		public override void BindExtensionModels()
		{
			BindModelAsSingleton<SceneRenderingModel>();
		}
	}
}
