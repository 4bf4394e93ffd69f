/*
 * Event that hands the MSDK user info from a successful connection to handlers; the info is set
 * once in the constructor and exposed read-only.
 */
using Ownion.Event;

using Prisaro.Type;

namespace Prisaro.Event
{
	public class FacebookConnectionEvent : MVCEvent
	{
		public static readonly int CONNECTION_SUCCEED = EventIdProvider.GetNextId("FacebookConnectionEvent.CONNECTION_SUCCEED");

		private MSDK.msdk_UserInfo _userInfo;

		public MSDK.msdk_UserInfo userInfo {
			get{ return _userInfo; }
		}

		public FacebookConnectionEvent(int key, MSDK.msdk_UserInfo userInfo) : base(key)
		{
			_userInfo = userInfo;
		}
	}
}
