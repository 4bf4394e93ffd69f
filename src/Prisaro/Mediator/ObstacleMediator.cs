using Ownion.Mediator;

namespace Prisaro.Mediator
{
	/// <summary>
	/// The view of an obstacle to jump.
	/// </summary>
	public class ObstacleMediator : AbstractMediator
	{
		/// <summary>The jump stat a horse needs to clear the obstacle easily.</summary>
		public int level;
	}
}
