/*
 * Carries the player id of a paddock to visit under VISIT. The only constructor always overwrites
 * the -1 field default.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class VisitingPaddockEvent : MVCEvent
	{
		private int _playerId = -1;

		public static readonly int VISIT = EventIdProvider.GetNextId("VisitingPaddockEvent.VISIT");

		public VisitingPaddockEvent(int eventId, int playerId) : base(eventId)
		{
			_playerId = playerId;
		}

		public int playerId
		{
			get
			{
				return _playerId;
			}
		}
	}
}
