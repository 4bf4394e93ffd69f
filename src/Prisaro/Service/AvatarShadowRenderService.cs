namespace Prisaro.Service
{
	public class AvatarShadowRenderService : AbstractRenderService
	{
	}
}
