namespace Prisaro.Service
{
	public class GodRayRenderService : AbstractRenderService
	{
	}
}
