using Ownion.Service;

namespace Prisaro.Service
{
	/// <summary>
	/// The leaderboards of the maker's mobile SDK as a service of the game (the SDK's leaderboards hold no score).
	/// </summary>
	public class MSDKLeaderboardService : AbstractService
	{
		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}
	}
}
