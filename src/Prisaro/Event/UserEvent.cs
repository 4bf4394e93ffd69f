/*
 * Carries either a player name, or an identification id with an int source id, under the account
 * reset, connect, set-name and notification ids. ID_FROM_FEDERATED_ID (0) and ID_FROM_NETWORK_ID
 * (1) are fixed ints and are not taken from EventIdProvider.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class UserEvent : MVCEvent
	{
		private int _sourceId;
		private string _playerName = string.Empty;
		private string _identificationId = string.Empty;

		public static readonly int RESET_ACCOUNT = EventIdProvider.GetNextId("UserEvent.RESET_ACCOUNT");
		public static readonly int CONNECT = EventIdProvider.GetNextId("UserEvent.CONNECT");
		public static readonly int SET_PLAYER_NAME = EventIdProvider.GetNextId("UserEvent.SET_PLAYER_NAME");
		public static readonly int SET_ENABLE_NOTIFICATION = EventIdProvider.GetNextId("UserEvent.SET_ENABLE_NOTIFICATION");

		public static readonly int ID_FROM_FEDERATED_ID = 0;
		public static readonly int ID_FROM_NETWORK_ID = 1;

		public string playerName
		{
			get
			{
				return _playerName;
			}
		}

		public string identificationId
		{
			get
			{
				return _identificationId;
			}
		}

		public int sourceId
		{
			get
			{
				return _sourceId;
			}
		}

		public UserEvent(int eventId, int sourceId, string identificationId) : base(eventId)
		{
			_identificationId = identificationId;
			_sourceId = sourceId;
		}


		/// <summary>
		/// sourceId stays 0 here, which equals ID_FROM_FEDERATED_ID, and identificationId stays
		/// empty.
		/// </summary>
		public UserEvent(int eventId, string playerName) : base(eventId)
		{
			_playerName = playerName;
		}
	}
}
