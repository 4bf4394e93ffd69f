using Ownion.Mediator;

namespace Prisaro.Mediator
{
	public class ObstacleMediator : AbstractMediator
	{
		public int level;
	}
}
