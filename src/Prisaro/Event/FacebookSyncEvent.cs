/*
 * Carries three identifiers for a Facebook sync: a Facebook id, a selected federated id and a
 * device federated id. All three can be read and written after construction.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	internal class FacebookSyncEvent : MVCEvent
	{
		/// <summary>
		/// The empty-string defaults are replaced by the constructor, which stores whatever it is
		/// given, including null.
		/// </summary>
		private string _selectedFederatedId = string.Empty;
		private string _facebookId = string.Empty;
		private string _deviceFederatedId = string.Empty;

		public static readonly int FACEBOOK_SYNC = EventIdProvider.GetNextId("FacebookSyncEvent.FACEBOOK_SYNC");

		public FacebookSyncEvent(int eventId, string facebookId, string selectedFederatedId, string deviceFederatedId) : base(eventId)
		{
			_facebookId = facebookId;
			_selectedFederatedId = selectedFederatedId;
			_deviceFederatedId = deviceFederatedId;
		}

		public string selectedFederatedId
		{
			get
			{
				return _selectedFederatedId;
			}

			set
			{
				_selectedFederatedId = value;
			}
		}

		public string deviceFederatedId
		{
			get
			{
				return _deviceFederatedId;
			}

			set
			{
				_deviceFederatedId = value;
			}
		}

		public string facebookId
		{
			get
			{
				return _facebookId;
			}

			set
			{
				_facebookId = value;
			}
		}
	}
}
