/*
 * Runs HTTP requests one at a time, from a queue, against a base URL picked by the network
 * environment. SendRequest builds the headers and the formatted route URL, then queues the
 * request, merging it into an unsent request at the head of the queue when possible. Update moves
 * each request from sending through a timeout timer to its success, retry or error handling, and
 * pauses the service when nothing is left. The authorization token, request counter, route table
 * and cached environment are static, so every instance shares them.
 */
using Ownion.Type;
using Ownion.Service;
using Prisaro.Event;
using Prisaro.Type;
using Assets.Source.Parser;
using System;
using Json.Parser;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prisaro.Service
{
	public partial class NetworkService : AbstractService
	{
		#region constants-variables

		public static readonly string VERB = "verb";
		public static readonly string HEADER_DEVICE_MODEL = "DeviceModel";
		public static readonly string HEADER_PLATFORM = "Platform";
		public static readonly NetworkEnvironment ENVIRONMENT = NetworkEnvironment.PRODUCTION;
		
		/// <summary>
		/// Taken from the AUTHORIZATION response header in SuccessHandler and sent on every later
		/// request.
		/// </summary>
		private static string _authorization = null;
		
		private static int _requestIdentifier = 0;
		private static int _timeOutSecond = 90;
		/// <summary>
		/// With a limit of 2, a request is sent once and resent at most twice, by Update or by
		/// TimeoutHandler.
		/// </summary>
		private static int _resendLimit = 2;

		private static NetworkEnvironment _environmentCached = NetworkEnvironment.NONE;
		
		private static Dictionary<NetworkEnvironment, string> _environmentToUrl = new Dictionary<NetworkEnvironment, string>() { 
				{NetworkEnvironment.DEVELOPMENT, "http://10.29.0.22:8081/"},
				{NetworkEnvironment.PRODUCTION, "https://ha.game-api.example/"},
				{NetworkEnvironment.STAGING, "https://ha-staging.game-api.example/"},
				{NetworkEnvironment.APPLE, "https://ha-apple.game-api.example/"},
				{NetworkEnvironment.BETA, "https://ha-beta.game-api.example/"},
			};
		#endregion

		#region cache-functions

		private static Dictionary<NetworkRouteName, NetworkRoute> _routes = null;
		
		/// <summary>
		/// Reads the preference string and caches the first enum member whose integer value equals
		/// the hash of the upper-cased string. If no member matches, the cache stays NONE and the
		/// next call reads the preference again.
		/// </summary>
		public static NetworkEnvironment GetEnvironment ()
		{
			if (_environmentCached == NetworkEnvironment.NONE)
			{
				string value = MSDKGamePreferences.GetHoustonKey(MSDKGamePreferences.HOUSTON_NETWORK_ENVIRONMENT_KEY, ENVIRONMENT.ToString());
				foreach (NetworkEnvironment env in System.Enum.GetValues(typeof(NetworkEnvironment)))
				{
					if ( value.ToUpper().GetHashCode() == (int)env)
					{
						_environmentCached = env;
						break;
					}
				}
			}
			
			return _environmentCached;
		}

		public static string GetEnvironmentUrl()
		{
			// The dictionary indexer throws KeyNotFoundException for an environment with no entry,
			// such as NONE.
			return _environmentToUrl[GetEnvironment ()];
		}
		
		public static string GetEnvironmentName()
		{
			return GetEnvironment().ToString().ToLower();
		}

		#endregion

		private MSDKService _msdkService;
		private bool _close = false;
		
		protected Timer _timeoutTimer;
		
		protected NetworkRequest _currentRequest;
		protected Queue<NetworkRequest> _requests = new Queue<NetworkRequest>();

		public override void Start ()
		{
			_msdkService = GetService<MSDKService> ();

			InitRoutes ();
		}

		protected void InitRoutes()
		{
			// The route table is static, so the resource is loaded and parsed once for all
			// instances.
			if (_routes == null) 
			{
				TextAsset asset = Resources.Load<TextAsset> (NetworkRouteParser.ROUTE_FILE);
				NetworkRouteParser parser = new NetworkRouteParser();

				_routes = parser.Parse(asset.text);
			}
		}
		
		/// <summary>
		/// Each tick either finishes the current request, starts the next queued one, or pauses the
		/// service when both are empty.
		/// </summary>
		public override void Update ()
		{
			if (_currentRequest != null) {
				if (_currentRequest.isDone) {
					// The done callback runs before the error check, so it fires for successes,
					// retries and failures alike.
					_currentRequest.done.Execute(true);
					if (!string.IsNullOrEmpty(_currentRequest.www.error)) 
					{
						// With resendCount 0 or 1 the request is resent and the method returns
						// early, keeping it current. At 2 it falls through to manual or default
						// error handling.
						if (_currentRequest.IsEmpty () && _currentRequest.resendCount < _resendLimit && !IsRefused (_currentRequest)) {
							TimeoutTimerStop ();
							_currentRequest.Resend ();
							TimeoutTimerStart ();
							
							Dispatcher.Dispatch (new NetworkEvent (NetworkEvent.TIMEOUT_ALERT, false));
							return;
						} else if (_currentRequest.handleManually) {
							_currentRequest.error.Execute (true);
						} else {
							ExceptionHandler (_currentRequest);							
						}
					} else {
						SuccessHandler (_currentRequest);
					}
					
					_currentRequest = null;
					TimeoutTimerStop ();
				} else {
					return;
				}
			} else if (_requests.Count > 0) {
				_currentRequest = _requests.Dequeue ();
				_currentRequest.Send ();
				TimeoutTimerStart ();
			} else {
				// SendRequest calls Resume, so the loop restarts when new work arrives.
				Pause ();
			}
		}

		public override void Stop ()
		{
		}

		public void SendRequest(NetworkRouteName routeName, Action<JSON> cbResponse = null, Action<bool> cbError = null, string debugServerURL = "")
		{
			SendRequest (routeName, new object[0], new Dictionary<string, string> (), cbResponse, cbError, "");
		}

		public void SendRequest(NetworkRouteName routeName, Dictionary<string, string> args, Action<JSON> cbResponse = null, Action<bool> cbError = null, string debugServerURL = "")
		{
			SendRequest (routeName, new object[0], args, cbResponse, cbError, "");
		}

		public void SendRequest(NetworkRouteName routeName, object[] routeParams, Action<JSON> cbResponse = null, Action<bool> cbError = null, string debugServerURL = "")
		{
			SendRequest (routeName, routeParams, new Dictionary<string, string> (), cbResponse, cbError, "");
		}

		public void SendRequest(NetworkRouteName routeName, object[] routeParams, Dictionary<string, string> args, Action<JSON> cbResponse = null, Action<bool> cbError = null, string debugServerURL = "")
		{
			// Once set by the reachability check below, nothing in this class clears this flag, so
			// every later call is dropped.
			if(_close == true) 
			{
				return;
			}
			
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				_close = true;
				this._requests.Clear ();
				Dispatcher.Dispatch (new NetworkEvent (NetworkEvent.SAVE_REQUEST, true));
				return;
			}
			
			InitRoutes ();
			
			NetworkRoute route = _routes [routeName];
			
			Dictionary<string, string> headers = new Dictionary<string , string>	() {
					{"Content-Type", "application/json"},
					{HEADER_DEVICE_MODEL, SystemInfo.deviceModel },
					{HEADER_PLATFORM, Application.platform.ToString()},
			};
			headers.Add("X-HTTP-Method-Override", route.Verb.ToString());

			// The counter is incremented before use, so the first request carries REQUEST-ID 1.
			headers.Add("REQUEST-ID", (_requestIdentifier = _requestIdentifier + 1).ToString());
			if (_authorization != null) {
				headers.Add("AUTHORIZATION", _authorization);
			}
			
			// Route URLs hold format placeholders: "user/{0}" with parameters {5} gives "user/5".
			string url = string.Format (route.Url, routeParams);
		
			AddRequest (new NetworkRequest (url, args, headers, cbResponse, cbError, debugServerURL), cbResponse, cbError);
			Resume ();
		}

		private void AddRequest (NetworkRequest newRequest, Action<JSON> cbSuccess, Action<bool> cbError)
		{
			// Only the head of the queue is compared, and only while it has not been sent (www is
			// null). A merged request adds its callbacks to the existing one instead of queueing.
			if (_requests.Count > 0 && _requests.Peek ().www == null && _requests.Peek().MergeIfSameTarget(newRequest, cbSuccess, cbError))
			// merge the two requests
			{
				return;
			}
			_requests.Enqueue (newRequest);
		}

		protected void SuccessHandler (NetworkRequest request)
		{	
			Dispatcher.Dispatch (new NetworkEvent (NetworkEvent.TIMEOUT_ALERT, true));
			if (request.www != null && request.www.responseHeaders.ContainsKey ("STATUS"))
			{
				string status = request.www.responseHeaders["STATUS"];

				if(request.www.responseHeaders.ContainsKey ("AUTHORIZATION"))
				{
					_authorization = request.www.responseHeaders["AUTHORIZATION"];
				}

				// Any status containing "204" skips the success callback, since such a response
				// has no body to pass on.
				if (!status.Contains(204.ToString()))
				{
					request.success.Execute(request.response);
				}
			}
		}

		public string DecodeHtmlChars (string source)
		{
			// "A&#66;C" splits into "A" and "66;C". The text before ';' is read as a decimal code,
			// which gives "BC" and then "ABC".
			string[] fragments = source.Split(new string[] { "&#" }, StringSplitOptions.None);
			for (int i = 1; i < fragments.Length; i++) 
			{
				int separatorIndex = fragments[i].IndexOf(';');
				string code = fragments[i].Substring(0, separatorIndex);
				try
				{
					int number = Convert.ToInt32(code);
					fragments[i] = (char)number + fragments[i].Substring(separatorIndex + 1); // Decode into character
				}
				catch
				{
					// A code that is not a decimal integer makes the whole result empty.
					return string.Empty;
				}
			}
			return string.Concat(fragments);
		}

		public override void Destroy ()
		{
			if (_currentRequest != null) 
			{
				_currentRequest.www.Dispose();
				_currentRequest = null;
				TimeoutTimerStop();
			}
			if (_requests.Count > 0) 
			{
				_requests.Clear();
			}
		}

		public override void Paused ()
		{
			// Clearing the cache makes the next GetEnvironment call read the preference again.
			_environmentCached = NetworkEnvironment.NONE;
		}

		public override void Resumed ()
		{
			// The environment is read again only after MSDKService is initialized. Otherwise it is
			// left for the next GetEnvironment call.
			if (_msdkService != null && _msdkService.isInitialized) 
			{
				GetEnvironment ();
			}
		}

		/// <summary>
		/// Bound to the timer's stopped event, so it runs when a send goes unanswered for
		/// _timeOutSecond seconds. It uses the same resend limit as Update.
		/// </summary>
		private void TimeoutHandler(Timer timer)
		{
			if (_currentRequest.resendCount < _resendLimit) 
			{
				TimeoutTimerStop ();
				_currentRequest.Resend ();
				TimeoutTimerStart ();
				Dispatcher.Dispatch (new NetworkEvent (NetworkEvent.TIMEOUT_ALERT, false));
			} else
			{
				ExceptionHandler (_currentRequest);
				_currentRequest.www.Dispose();
				_currentRequest = null;
				TimeoutTimerStop ();
			}
		}

		private void TimeoutTimerStop()
		{
			_timeoutTimer.Dispose ();
			_timeoutTimer.Stop ();
		}

		private void TimeoutTimerStart()
		{
			// A new timer is created on each start. TimeoutTimerStop must have run on the previous
			// one, as Update and TimeoutHandler do before each restart.
			_timeoutTimer = new Timer (_timeOutSecond, false);
			_timeoutTimer.stopped.Bind (TimeoutHandler);
			_timeoutTimer.Start ();
		}
	}
}
