using System.Net;
using Prisaro.Event;
using Prisaro.Type;
using UnityEngine;

namespace Prisaro.Service
{
	public partial class NetworkService
	{
		protected void ExceptionHandler(NetworkRequest request)
		{
			HttpStatusCode status = Status(request);
			string detailedError = string.Empty;
			if (request.isDone)
			{
				detailedError = string.IsNullOrEmpty(request.www.text) ? request.www.error : request.www.text;
			}
			Debug.LogWarning("Network request " + request.url + " failed: " + (int)status + " " + detailedError);

			if (IsRefused(request))
			{
				Dispatcher.Dispatch(new NetworkEvent(NetworkEvent.REMOVE_REQUEST, request, status, detailedError));
			}
			else
			{
				_close = true;
				_requests.Clear();
				Dispatcher.Dispatch(new NetworkEvent(NetworkEvent.SAVE_REQUEST, request, status, detailedError, true));
			}
		}

		// A request that the server answered with a 4xx is refused: sent again, it would be refused again.
		private static bool IsRefused(NetworkRequest request)
		{
			return IsAnswered(request) && (int)Status(request) < 500;
		}

		private static bool IsAnswered(NetworkRequest request)
		{
			return request.isDone && request.www.responseHeaders.ContainsKey("STATUS");
		}

		private static HttpStatusCode Status(NetworkRequest request)
		{
			if (IsAnswered(request))
			{
				// "HTTP/1.1 404 Not Found"
				return (HttpStatusCode)int.Parse(request.www.responseHeaders["STATUS"].Split(' ')[1]);
			}
			return HttpStatusCode.RequestTimeout;
		}
	}
}
