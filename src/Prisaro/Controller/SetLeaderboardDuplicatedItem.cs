using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class SetLeaderboardDuplicatedItem : AbstractController
	{
		private LeaderboardModel _leaderboardModel;

		public override void CreationComplete()
		{
			_leaderboardModel = GetModel<LeaderboardModel>();
		}

		public override void Execute()
		{
			MVCEvent<bool> modeEvent = GetEvent<MVCEvent<bool>>();
			_leaderboardModel.duplicatedItemMode = modeEvent == null || modeEvent.content;
		}
	}
}
