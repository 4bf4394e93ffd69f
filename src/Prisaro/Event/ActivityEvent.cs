/*
 * Event payload for activity messages on a map: three static ids name the messages, and each
 * instance carries the id it was built with plus an optional map id, activity id and activity
 * type, all read-only after construction.
 */
using Prisaro.Helper;
using Prisaro.Type.Enum;
using Ownion.Event;
using QuestTool.Enum;

namespace Prisaro.Event
{
	public class ActivityEvent: MVCEvent
	{

		public static readonly int SET_VISIBLE_ACTIVITY = EventIdProvider.GetNextId ("MapEvent.SET_VISIBLE_ACTIVITY");
		public static readonly int ACTIVITY_DONE 		= EventIdProvider.GetNextId ("MapEvent.ACTIVITY_DONE");
		public static readonly int CANCEL_ACTIVITIES	= EventIdProvider.GetNextId ("MapEvent.CANCEL_ACTIVITIES");

		private int _mapId;

		public int mapId
		{
			get { return _mapId; }
		}

		private int _activityId;

		public int activityId
		{
			get { return _activityId; }
		}

		/// <summary>
		/// Defaults to CHALLENGE, so the two shorter constructors leave this type unless the
		/// four-argument one is used.
		/// </summary>
		private GrindableActivityType _activityType = GrindableActivityType.CHALLENGE;
	
		public GrindableActivityType activityType
		{
			get { return _activityType; }
		}

		public ActivityEvent (int eventId) : base(eventId)
		{
			
		}

		public ActivityEvent (int eventId, int mapId, int activityId) : base(eventId) {
			_mapId = mapId;
			_activityId = activityId;
		}

		public ActivityEvent (int eventId, int mapId, int activityId, GrindableActivityType activityType) : base(eventId) {
			_mapId = mapId;
			_activityId = activityId;
			_activityType = activityType;
		}
	}
}
