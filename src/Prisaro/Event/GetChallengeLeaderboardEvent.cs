/*
 * Names a challenge by its int id for the leaderboard get and reset event ids. The id is set in
 * the constructor and can be changed later through its setter.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class GetChallengeLeaderboardEvent : MVCEvent
	{
		public static readonly int GET_LEADERBOARD = EventIdProvider.GetNextId("GetChallengeLeaderboardEvent.GET_LEADERBOARD");
		public static readonly int RESET_LEADERBOARD = EventIdProvider.GetNextId("GetChallengeLeaderboardEvent.RESET_LEADERBOARD");

		private int _challengeId;

		public int challengeId
		{
			get
			{
				return _challengeId;
			}

			set
			{
				_challengeId = value;
			}
		}
		
		public GetChallengeLeaderboardEvent(int eventId, int challengeId) : base(eventId)
		{
			_challengeId = challengeId;
		}
	}
}
