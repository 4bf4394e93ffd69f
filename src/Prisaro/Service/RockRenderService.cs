namespace Prisaro.Service
{
	public class RockRenderService : AbstractRenderService
	{
	}
}
