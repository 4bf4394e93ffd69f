using Ownion.Mediator;

namespace Prisaro.Mediator
{
	/// <summary>
	/// The view of an obstacle to jump.
	/// </summary>
	public class ObstacleMediator : AbstractMediator
	{
	}
}
