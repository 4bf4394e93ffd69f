using OwnionPerf.Type;

namespace Prisaro.Service
{
	public class RockRenderService : AbstractRenderService
	{
		protected override bool IsEnabledBy(PerformanceParameters parameters)
		{
			return parameters.rocks;
		}
	}
}
