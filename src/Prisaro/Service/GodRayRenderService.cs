using OwnionPerf.Type;

namespace Prisaro.Service
{
	/// <summary>
	/// Renders the god rays of the scene's sun.
	/// </summary>
	public class GodRayRenderService : AbstractRenderService
	{
		protected override bool IsEnabledBy(PerformanceParameters parameters)
		{
			return parameters.godRays;
		}
	}
}
