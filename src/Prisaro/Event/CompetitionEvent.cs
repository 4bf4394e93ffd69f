/*
 * Carries a competition id and an int time under one of the competition event ids, and can also
 * carry a list of per-gate scores. All values are set in the constructors and exposed through
 * getters only, but gateScores hands back the caller's own list rather than a copy.
 */
using System.Collections.Generic;
using Ownion.Event;

namespace Prisaro.Event
{
	public class CompetitionEvent : MVCEvent
	{
		private int _competitionId;
		private int _time;
		private List<int> _gateScores;

		public static readonly int COMPLETE = EventIdProvider.GetNextId("CompetitionEvent.COMPLETE");
		public static readonly int INITIALIZE = EventIdProvider.GetNextId("CompetitionEvent.INITIALIZE");
		public static readonly int UNLOCK = EventIdProvider.GetNextId("CompetitionEvent.UNLOCK");
		public static readonly int START = EventIdProvider.GetNextId("CompetitionEvent.START");
		public static readonly int SKIP = EventIdProvider.GetNextId("CompetitionEvent.SKIP");
		public static readonly int SKIP_RETRY = EventIdProvider.GetNextId("CompetitionEvent.SKIP_RETRY");
		public static readonly int DELETE_ENTRY_FEE_PAID = EventIdProvider.GetNextId("CompetitionEvent.DELETE_ENTRY_FEE_PAID");

		/// <summary>
		/// gateScores stays null with this constructor, so readers must check it before iterating.
		/// </summary>
		public CompetitionEvent(int eventId, int competitionId, int time) : base(eventId)
		{
			_competitionId = competitionId;
			_time = time;
		}

		/// <summary>
		/// Stores the list reference as given, so later changes made by the sender show through
		/// gateScores.
		/// </summary>
		public CompetitionEvent(int eventId, int competitionId, int time, List<int> gateScores) : base(eventId)
		{
			_competitionId = competitionId;
			_time = time;
			_gateScores = gateScores;
		}

		public int competitionId
		{
			get
			{
				return _competitionId;
			}
		}

		public int time
		{
			get
			{
				return _time;
			}
		}

		public List<int> gateScores
		{
			get
			{
				return _gateScores;
			}
		}
	}
}
