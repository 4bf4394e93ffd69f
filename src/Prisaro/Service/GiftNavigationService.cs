using Ownion.Service;

namespace Prisaro.Service
{
	/// <summary>
	/// The navigation of the gifts' screens as a service of the gift flow; the game calls none of its own
	/// members (the gift mediator takes the application from screen to screen).
	/// </summary>
	public class GiftNavigationService : AbstractService
	{
		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}
	}
}
