using OwnionPerf.Type;

namespace Prisaro.Service
{
	/// <summary>
	/// Renders the rocks of the scene.
	/// </summary>
	public class RockRenderService : AbstractRenderService
	{
		protected override bool IsEnabledBy(PerformanceParameters parameters)
		{
			return parameters.rocks;
		}
	}
}
