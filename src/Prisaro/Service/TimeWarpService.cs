using Ownion.Service;

namespace Prisaro.Service
{
	public class TimeWarpService : AbstractService
	{
	}
}
