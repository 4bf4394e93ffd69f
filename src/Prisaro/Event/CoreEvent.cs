/*
 * Reports on a network request: the request itself, an HTTP status, an error detail string and a
 * reset flag. Status defaults to OK and the error to empty, so the constructor that takes only an
 * id describes a success with no request. The constructor that takes only a reset flag marks a
 * request timeout.
 */
using Ownion.Event;
using System.Net;

namespace Prisaro.Event
{
	public class NetworkEvent : MVCEvent
	{
		private Prisaro.Type.NetworkRequest _request;
		private bool _reset;
		private HttpStatusCode _status = HttpStatusCode.OK;
		private string _detailedError = string.Empty;

		public static readonly int SAVE_REQUEST = EventIdProvider.GetNextId("NetworkEvent.SAVE_REQUEST");
		public static readonly int REMOVE_REQUEST = EventIdProvider.GetNextId("NetworkEvent.REMOVE_REQUEST");
		public static readonly int TIMEOUT_ALERT = EventIdProvider.GetNextId("NetworkEvent.TIMEOUT_ALERT");

		public NetworkEvent(int eventId) : base(eventId)
		{
		}

		public NetworkEvent(int eventId, Prisaro.Type.NetworkRequest request, HttpStatusCode status, string detailedError) : base(eventId)
		{
			_request = request;
			_status = status;
			_detailedError = detailedError;
			// Set explicitly here, although false is already the default for a bool.
			_reset = false;
		}

		public NetworkEvent(int eventId, Prisaro.Type.NetworkRequest request, HttpStatusCode status, string detailedError, bool reset) : base(eventId)
		{
			_request = request;
			_status = status;
			_detailedError = detailedError;
			_reset = reset;
		}

		/// <summary>
		/// Sets status to RequestTimeout (408) and leaves request null.
		/// </summary>
		public NetworkEvent(int eventId, bool reset) : base(eventId)
		{
			_reset = reset;
			_status = HttpStatusCode.RequestTimeout;
		}

		public Prisaro.Type.NetworkRequest request
		{
			get
			{
				return _request;
			}
		}

		public HttpStatusCode status
		{
			get
			{
				return _status;
			}
		}

		public bool reset
		{
			get
			{
				return _reset;
			}
		}

		public string detailedError
		{
			get
			{
				return _detailedError;
			}
		}
	}
}
