 /*
  * Event reporting whether an in-app purchase was consumed and whether it was canceled; isCanceled
  * is false when omitted.
  */
 using Ownion.Event;

namespace Prisaro.Event
{
	public class InAppPurchaseEvent: MVCEvent
	{
		public static readonly int SHOW_IAP_INFORMATION = EventIdProvider.GetNextId("InAppPurchaseEvent.SHOW_IAP_INFORMATION");

		public bool isConsumed;
		public bool isCanceled;

		public InAppPurchaseEvent(int eventId, bool isConsumed, bool isCanceled = false)
			: base(eventId)
		{
			this.isConsumed = isConsumed;
			this.isCanceled = isCanceled;
		}
	}
}
