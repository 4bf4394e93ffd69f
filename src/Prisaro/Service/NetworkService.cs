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
			bool answered = false;
			HttpStatusCode status = HttpStatusCode.RequestTimeout;
			string detailedError = string.Empty;
			if (request.isDone)
			{
				detailedError = string.IsNullOrEmpty(request.www.text) ? request.www.error : request.www.text;
				if (request.www.responseHeaders.ContainsKey("STATUS"))
				{
					// "HTTP/1.1 404 Not Found"
					status = (HttpStatusCode)int.Parse(request.www.responseHeaders["STATUS"].Split(' ')[1]);
					answered = true;
				}
			}
			Debug.LogWarning("Network request " + request.url + " failed: " + (int)status + " " + detailedError);

			if (answered && (int)status < 500)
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
	}
}
