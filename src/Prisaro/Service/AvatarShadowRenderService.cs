using OwnionPerf.Type;

namespace Prisaro.Service
{
	public class AvatarShadowRenderService : AbstractRenderService
	{
		protected override bool IsEnabledBy(PerformanceParameters parameters)
		{
			return parameters.avatarShadow;
		}
	}
}
