/*
 * Event for the scratch ticket flow, from initialization and purchase to scratching, winning and
 * skipping; an instance may flag an in-app purchase or tutorial and carry an inventory
 * transaction.
 */
using Ownion.Event;

using Prisaro.Type;

namespace Prisaro.Event
{
	public class ScratchTicketEvent: MVCEvent
	{
		private bool _isInAppPurchase;
		private bool _isTutorial;

		public bool isInAppPurchase
		{
			get { return _isInAppPurchase; }
		}

		public bool isTutorial
		{
			get { return _isTutorial; }
		}

		private InventoryTransaction _transaction;

		public InventoryTransaction transaction
		{
			get { return _transaction; }
		}

		public static readonly int CHECK_REWARD				= EventIdProvider.GetNextId("ScratchTicketEvent.CHECK_REWARD");
		public static readonly int INITIALIZE					= EventIdProvider.GetNextId("ScratchTicketEvent.INITIALIZE");
		public static readonly int PURCHASE						= EventIdProvider.GetNextId("ScratchTicketEvent.PURCHASE");
		public static readonly int SKIP							= EventIdProvider.GetNextId("ScratchTicketEvent.SKIP");
		public static readonly int WIN							= EventIdProvider.GetNextId("ScratchTicketEvent.WIN");
		public static readonly int SCRATCHED					= EventIdProvider.GetNextId("ScratchTicketEvent.SCRATCHED");
		public static readonly int SKIP_TIMER_ENDED 			= EventIdProvider.GetNextId("ScratchTicketEvent.SKIP_TIMER_ENDED");

		/// <summary>
		/// Id-only form; both flags stay false and transaction stays null.
		/// </summary>
		public ScratchTicketEvent(int eventId)
			: base(eventId)
		{

		}

		public ScratchTicketEvent(int eventId, bool isInAppPurchase, bool isTutorial = false, InventoryTransaction transaction = null)
			: base(eventId)
		{
			_isInAppPurchase = isInAppPurchase;
			_isTutorial = isTutorial;
			// The transaction is kept only for in-app purchases: ScratchTicketEvent(id, false,
			// false, t) leaves transaction null even though t was passed, while (id, true, false,
			// t) keeps t.
			if (_isInAppPurchase)
				_transaction = transaction;
		}
	}
}
