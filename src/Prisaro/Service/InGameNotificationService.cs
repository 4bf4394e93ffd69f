using Ownion.Service;

namespace Prisaro.Service
{
	public class InGameNotificationService : AbstractService
	{
		public InGameNotificationService()
		{
			ChangeUpdateMode(ServiceUpdateMode.NONE);
		}
	}
}
