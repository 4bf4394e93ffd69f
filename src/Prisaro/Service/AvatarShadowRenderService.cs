using OwnionPerf.Type;

namespace Prisaro.Service
{
	/// <summary>
	/// Renders the shadow under the player's avatar.
	/// </summary>
	public class AvatarShadowRenderService : AbstractRenderService
	{
		protected override bool IsEnabledBy(PerformanceParameters parameters)
		{
			return parameters.avatarShadow;
		}
	}
}
