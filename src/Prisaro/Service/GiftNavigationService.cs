using Ownion.Service;

namespace Prisaro.Service
{
	public class GiftNavigationService : AbstractService
	{
		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}
	}
}
