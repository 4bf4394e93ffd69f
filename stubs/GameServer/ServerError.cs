// Stand-in for the game's server (not its code): a request the server refuses.
using System;
using System.Net;

namespace GameServer
{
	public class ServerError : Exception
	{
		private HttpStatusCode _status;

		public ServerError(HttpStatusCode status, string message) : base(message)
		{
			_status = status;
		}

		public HttpStatusCode status
		{
			get { return _status; }
		}
	}
}
