using Ownion.Service;

namespace Prisaro.Service
{
	public class UIMonitorService : AbstractService
	{
		public UIMonitorService()
		{
			ChangeUpdateMode(ServiceUpdateMode.NONE);
		}
	}
}
