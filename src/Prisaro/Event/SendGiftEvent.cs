using Ownion.Event;

namespace Prisaro.Event
{
	/// <summary>
	/// Carries no payload; only the id tells handlers what to do.
	/// </summary>
	public class SendGiftEvent : MVCEvent
	{
		// Use this event to cancel every seGift process (opening and again after opening)
		public static readonly int CANCEL = EventIdProvider.GetNextId("SendGiftEvent.CANCEL");
		public static readonly int SET_PANNEL = EventIdProvider.GetNextId("SendGiftEvent.SET_PANNEL");
		public SendGiftEvent(int eventId) : base(eventId) { }
	}
}
