/*
 * Event carrying a list of MSDK user infos under the SET id; the list reference is stored as
 * given, so later changes to it show through friends.
 */
using System.Collections.Generic;

using Ownion.Event;

using Prisaro.Type;

namespace Prisaro.Event
{
	public class FacebookFriendsEvent : MVCEvent
	{
		public static readonly int SET 					= EventIdProvider.GetNextId("FacebookFriendsEvent.SET");

		private List<MSDKUserInfo> _friends;

		public FacebookFriendsEvent(int key, List<MSDKUserInfo> friends) : base(key)
		{
			_friends = friends;
		}

		public List<MSDKUserInfo> friends
		{
			get { return _friends; }
		}
	}
}
