using Ownion.Service;

namespace Prisaro.Service
{
	public abstract class AbstractRenderService : AbstractService
	{
	}
}
