/*
 * Holds five static Facebook event ids; the class does not derive from MVCEvent and its
 * constructor does nothing, so it carries no payload, and each id comes from
 * EventIdProvider.GetNextId with its own label.
 */
using Ownion.Event;

namespace Prisaro.Event
{
    public class FacebookEvent
    {
		public static readonly int FACEBOOK_SUCCEED = EventIdProvider.GetNextId("FacebookEvent.FACEBOOK_SUCCEED");
		public static readonly int FACEBOOK_ADD_FRIENDS = EventIdProvider.GetNextId("FacebookEvent.FACEBOOK_ADD_FRIENDS");
		public static readonly int FACEBOOK_EXTRACT = EventIdProvider.GetNextId("FacebookEvent.FACEBOOK_EXTRACT");
		public static readonly int FACEBOOK_SYNC = EventIdProvider.GetNextId("FacebookEvent.FACEBOOK_SYNC");
		public static readonly int FACEBOOK_UPDATE = EventIdProvider.GetNextId("FacebookEvent.FACEBOOK_UPDATE");

        public FacebookEvent()
        {

        }
    }
}
