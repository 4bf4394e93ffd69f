using OwnionPerf.Type;

namespace Prisaro.Service
{
	public class GodRayRenderService : AbstractRenderService
	{
		protected override bool IsEnabledBy(PerformanceParameters parameters)
		{
			return parameters.godRays;
		}
	}
}
