using Ownion.Service;

namespace Prisaro.Service
{
	public class MSDKLeaderboardService : AbstractService
	{
		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}
	}
}
