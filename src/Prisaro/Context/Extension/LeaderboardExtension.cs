/*
 * Adds leaderboard access: it binds a non-singleton LeaderboardModel and controllers for world
 * scores, challenge leaderboards, resets, duplicated mode and access initialization. At start it
 * dispatches INITIALIZE_ACCESS directly rather than queuing it.
 */
#region "Imports"
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
#endregion

namespace Prisaro.Context.Extension
{
	public class LeaderboardExtension : AbstractContextExtension
	{
		#region "Public methods"
		public LeaderboardExtension () : base()
		{
		}


		public override void BindExtensionControllers ()
		{
			this.BindController<GetLeaderboardScoresController>( GetScoresEvent.WORLD_SCORE );
			// ResetLeaderboardController is bound to two event types, GetScoresEvent.RESET_SCORE
			// and GetChallengeLeaderboardEvent.RESET_LEADERBOARD, so it resets in response to
			// either.
			this.BindController<ResetLeaderboardController>( GetScoresEvent.RESET_SCORE );
			this.BindController<SetLeaderboardDuplicatedItem>( GetScoresEvent.SET_DUPLICATED_MODE );
			this.BindController<InitializeLeaderboardAccessController>( GetScoresEvent.INITIALIZE_ACCESS );
			this.BindController<GetChallengeLeaderboardController>( GetChallengeLeaderboardEvent.GET_LEADERBOARD );
			this.BindController<ResetLeaderboardController>( GetChallengeLeaderboardEvent.RESET_LEADERBOARD );
		}

		public override void BindExtensionModels ()
		{
			this.BindModel<LeaderboardModel>();
		}

		public override void BindExtensionServices ()
		{
		}

		public override void DispatchStartEvents (Dispatcher dispatcher)
		{
			// Dispatched immediately, so access initialization does not wait for the start-event
			// queue.
			dispatcher.Dispatch( new MVCEvent( GetScoresEvent.INITIALIZE_ACCESS ) );
		}
		#endregion
	}
}
