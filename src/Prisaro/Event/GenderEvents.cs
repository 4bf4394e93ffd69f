/*
 * Carries a gender change as the CHANGE_GENDER id plus the chosen gender id. The constructor
 * overwrites the -1 field initializer with the caller's value.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	using Prisaro.Mediator;

	public class GenderEvent : MVCEvent
	{
		public static readonly int CHANGE_GENDER = EventIdProvider.GetNextId (typeof(GenderEvent).Name + ".CHANGE_GENDER");

		public int genderId = -1;

		public GenderEvent (int eventId, int genderId) : base (eventId)
		{
			this.genderId = genderId;
		}
	}
}
