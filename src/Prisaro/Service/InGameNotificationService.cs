using Ownion.Service;

namespace Prisaro.Service
{
	/// <summary>
	/// The in-game notifications (InGameNotificationEnum: stats, trainings, achievements, gifts ...) shown over
	/// the game. Nothing in the game asks it to show one yet.
	/// </summary>
	public class InGameNotificationService : AbstractService
	{
		public InGameNotificationService()
		{
			ChangeUpdateMode(ServiceUpdateMode.NONE);
		}
	}
}
