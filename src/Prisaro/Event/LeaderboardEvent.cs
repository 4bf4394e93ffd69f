/*
 * Requests leaderboard work: world and friend scores, resetting, a duplicated mode and access
 * initialization. Each event names a leaderboard key and a player to focus on. Both payload
 * properties have public setters, so a handler can change the key or the focus player on the
 * instance it receives.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	public class GetScoresEvent : MVCEvent
	{
		public static readonly int WORLD_SCORE = EventIdProvider.GetNextId (typeof(GetScoresEvent).Name + ".WORLD_SCORE");
		public static readonly int FRIEND_SCORE = EventIdProvider.GetNextId (typeof(GetScoresEvent).Name + ".FRIEND_SCORE");
		public static readonly int RESET_SCORE = EventIdProvider.GetNextId (typeof(GetScoresEvent).Name + ".RESET_SCORE");
		public static readonly int SET_DUPLICATED_MODE = EventIdProvider.GetNextId (typeof(GetScoresEvent).Name + ".SET_DUPLICATED_MODE");
		public static readonly int INITIALIZE_ACCESS = EventIdProvider.GetNextId (typeof(GetScoresEvent).Name + ".INITIALIZE_ACCESS");

		private string _leaderboardKey = string.Empty;
		public string leaderboardKey {
			get { return _leaderboardKey; }
			set { _leaderboardKey = value; }
		}
		/// <summary>
		/// -1 is the field initializer, but the constructor always replaces it with the caller's
		/// value.
		/// </summary>
		private int _focusPlayerId = -1;
		public int focusPlayerId {
			get { return _focusPlayerId; }
			set { _focusPlayerId = value; }
		}

		public GetScoresEvent (int eventId, string leaderboardKey, int focusPlayerId) : base (eventId)
		{
			_leaderboardKey = leaderboardKey;
			_focusPlayerId = focusPlayerId;
		}
	}
}
