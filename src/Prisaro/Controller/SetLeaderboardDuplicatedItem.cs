using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Puts the leaderboard in (or out of) the duplicated item mode, where it is shown to pick the player who
	/// gets a duplicated item: the event's content (an MVCEvent&lt;bool&gt;; a plain event puts it in).
	/// </summary>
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
