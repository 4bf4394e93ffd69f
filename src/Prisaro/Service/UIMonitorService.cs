using Ownion.Service;

namespace Prisaro.Service
{
	/// <summary>
	/// Watches the interface of the gameplay scene. Nothing in the game asks anything of it yet.
	/// </summary>
	public class UIMonitorService : AbstractService
	{
		public UIMonitorService()
		{
			ChangeUpdateMode(ServiceUpdateMode.NONE);
		}
	}
}
