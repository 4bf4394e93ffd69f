/*
 * Event reporting the end of a mobile network connection, account sync or logout, with a success
 * flag and either user info or a failure result.
 */
using Ownion.Event;

using Prisaro.Type;

namespace Prisaro.Event
{
	public class MobileNetworkConnectionEvent : MVCEvent
	{
		private MSDK.msdk_Result _failedResult;

		private bool _succeed;

		private MSDK.msdk_UserInfo _userInfo;

		public static readonly int CONNECTION_ENDED		= EventIdProvider.GetNextId("MobileNetworkConnectionEvent.CONNECTION_ENDED");
		public static readonly int SYNC_ACCOUNT			= EventIdProvider.GetNextId("MobileNetworkConnectionEvent.SYNC_ACCOUNT");
		public static readonly int LOGOUT_ENDED			= EventIdProvider.GetNextId("MobileNetworkConnectionEvent.LOGOUT_ENDED");

		public MSDK.msdk_Result failedResult
		{
			get{ return _failedResult; }
		}

		public MSDK.msdk_UserInfo userInfo
		{
			get{ return _userInfo; }
		}

		public bool succeed
		{
			get{ return _succeed; }
		}
			
		public MobileNetworkConnectionEvent(int key, bool success, MSDK.msdk_Result failedResult, MSDK.msdk_UserInfo userInfo, bool autoConnect) : base(key)
		{
			// Only one payload is kept: on success the user info, otherwise the failure result;
			// the other field keeps its default, so handlers should check succeed first.
			if (success)
				_userInfo = userInfo;
			else
				_failedResult = failedResult;
			
			_succeed = success;
		}
	}
}
