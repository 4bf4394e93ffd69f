/*
 * Carries a list of ObstacleMediator instances for initializing, adding, removing, setting the
 * current obstacle, breaking and disabling. The list reference is stored as passed and exposed
 * with a public setter. The sender, the event and any handler therefore share one List and see
 * each other's changes to it. A handler can also swap in a different list on the received
 * instance.
 */
namespace Prisaro.Event
{
	using System.Collections.Generic;

	using Ownion.Event;

	using Prisaro.Type;
	using Prisaro.Mediator;

	public class ObstacleEvent : MVCEvent
	{
		public static readonly int INITIALIZE = EventIdProvider.GetNextId (typeof(ObstacleEvent).Name + ".INITIALIZE");
		public static readonly int ADD = EventIdProvider.GetNextId (typeof(ObstacleEvent).Name + ".ADD");
		public static readonly int REMOVE = EventIdProvider.GetNextId (typeof(ObstacleEvent).Name + ".REMOVE");
		public static readonly int SET_CURRENT = EventIdProvider.GetNextId (typeof(ObstacleEvent).Name + ".SET_CURRENT");
		public static readonly int BREAK = EventIdProvider.GetNextId (typeof(ObstacleEvent).Name + ".BREAK");
		public static readonly int DISABLE = EventIdProvider.GetNextId (typeof(ObstacleEvent).Name + ".DISABLE");

		private List<ObstacleMediator> _obstacleMediators;

		public List<ObstacleMediator> obstacleMediators {
			get { return _obstacleMediators; }
			set { _obstacleMediators = value; }
		}

		public ObstacleEvent (int eventId, List<ObstacleMediator> obstacleMediators) : base (eventId)
		{
			_obstacleMediators = obstacleMediators;
		}
	}
}
