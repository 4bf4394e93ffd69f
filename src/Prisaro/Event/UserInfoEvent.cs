/*
 * Carries one JSON value for INIT_USER; it is set by the constructor and exposed read-only.
 */
using Json.Parser;
using Ownion.Event;

namespace Prisaro.Event
{
	public class UserInfoEvent : MVCEvent
	{
		private JSON _json;

		public static readonly int INIT_USER = EventIdProvider.GetNextId("UserInfoEvent.INIT_USER");

		public JSON json
		{
			get
			{
				return _json;
			}
		}

		public UserInfoEvent(int eventId, JSON json) : base(eventId)
		{
			_json = json;
		}
	}
}
