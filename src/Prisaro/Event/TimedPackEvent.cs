/*
 * Event for timed packs with five ids; each of its three constructors fills exactly one payload
 * value, an origin, an inventory transaction or a quest id, and leaves the others at their
 * defaults.
 */
using Ownion.Event;

using Prisaro.Type;
using Prisaro.Model;

namespace Prisaro.Event
{
	public class TimedPackEvent: MVCEvent
	{
		public static readonly int TIMED_PACK_INITIALIZATION	= EventIdProvider.GetNextId("TimedPackEvent.TIMED_PACK_INITIALIZATION");
		public static readonly int CHECK_TIMED_PACK				= EventIdProvider.GetNextId("TimedPackEvent.TIMED_PACK_CHECK");
		public static readonly int PURCHASE						= EventIdProvider.GetNextId("TimedPackEvent.PURCHASE");
		public static readonly int GET_CURRENT_ITEM_PACK            = EventIdProvider.GetNextId("TimedPackEvent.GET_CURRENT_ITEM_PACK");
        public static readonly int CHECK_QUEST_PACK               = EventIdProvider.GetNextId("TimedPackEvent.CHECK_QUEST_PACK");

		private InventoryTransaction _transaction;

		public InventoryTransaction transaction
		{
			get { return _transaction; }
		}

		/// <summary>
		/// -1 when no quest id was given; only the (eventId, questId) constructor changes it.
		/// </summary>
		private int _questId = -1;

		public int questId
		{
			get { return _questId; }
		}

		private TimedPackModel.TimedPackOrigin _origin;

		public TimedPackModel.TimedPackOrigin origin
		{
			get { return _origin; }
		}

		/// <summary>
		/// With this constructor transaction stays null and questId stays -1; with the other two,
		/// origin keeps the enum's default value.
		/// </summary>
		public TimedPackEvent(int eventId, TimedPackModel.TimedPackOrigin origin)
			: base(eventId)
		{
			_origin = origin;
		}

		public TimedPackEvent(int eventId, InventoryTransaction transaction)
			: base(eventId)
		{
			_transaction = transaction;
		}

		public TimedPackEvent(int eventId, int questId)  : base(eventId) {
			_questId = questId;
		}
	}
}
