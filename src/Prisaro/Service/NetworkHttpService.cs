/*
 * Sends JSON HTTP requests to a fixed base address and delivers each reply to caller callbacks on
 * the thread that calls Update. SendRequest writes the body synchronously and then starts an
 * asynchronous response. StateHandler and ResponseHandler run on pool threads, read the body in
 * chunks and put finished replies into a locked queue. Update drains that queue and runs the
 * success or error callback for each reply. A pool timer aborts any request whose response has not
 * arrived within the timeout.
 */
using System;
using System.Net;
using UnityEngine;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using Json.Parser;
using Ownion;
using Ownion.Type;
using Ownion.Service;
using Ownion.Event;
using Prisaro.Event;
using Assets.Source.Parser;
using Prisaro.Type;

namespace Prisaro.Service {
	public class NetworkHttpService : AbstractService {
		
		/// <summary>
		/// Every route below is relative and is appended directly to this base, so routes carry no
		/// leading slash.
		/// </summary>
		public static readonly string URL = "http://preprod.game-api.example/";
		
		/// <summary>
		/// Maximum number of bytes asked for in each chained BeginRead of the response body.
		/// </summary>
		public static int BUFFER_SIZE = 1024;
		/// <summary>
		/// Milliseconds passed to RegisterWaitForSingleObject, so 100000 gives a request about 100
		/// seconds before TimeoutCallback aborts it.
		/// </summary>
		public static int timeout = 100000;
		
		public static ManualResetEvent allDone = new ManualResetEvent(true);
		
		
		public static string ERRORS = "errors";
		public static string RESULT = "result";
		public static string VERB = "verb";
		
		public static string GetGameFirstConnectionRoute () {
			return string.Format ("game/firstconnection");
		}
		
		/// <summary>
		/// Route builders only format ids into paths; for example GetMapRoute(7, 3) gives
		/// "player/7/map/3".
		/// </summary>
		public static string GetPlayerHorsesRoute (int userId) {
			return string.Format ("player/{0}/horses", userId);
		}
		
		public static string GetPlayerItemsRoute (int userId) {
			return string.Format ("player/{0}/items", userId);
		}
		
		public static string GetPlayerAddItemRoute (int userId) {
			return string.Format ("player/{0}/additem",userId);
		}
		
		public static string GetHorseCustomizationRoute (uint horseId) {
			return string.Format ("horse/{0}/customization", horseId);
		}
		
		public static string GetPlayerCustomizationRoute (int userId) {
			return string.Format ("player/{0}/customization", userId);
		}
		
		public static string GetRiderCustomizationRoute (int userId) {
			return string.Format ("rider/{0}/customization", userId);
		}
		
		public static string GetPlayerCurrencyRoute (int userId) {
			return string.Format ("player/{0}/currency", userId);
		}
		
		public static string GetMapRoute (int userId, int mapId) {
			return string.Format ("player/{0}/map/{1}", userId, mapId);
		}
		
		public static string GetChallengeScoreRoute(int userId, int challengeId) {
			return string.Format ("player/{0}/challenge/{1}/score", userId, challengeId);
		}
		
		public static string GetChallengeTimerRoute(int userId, int challengeId) {
			return string.Format ("player/{0}/challenge/{1}/timer", userId, challengeId);
		}
		
		public static string GetPlayerCollectPuzzlePieceRoute(int userId) {
			return string.Format ("player/{0}/puzzlepieces", userId);
		}
		
		public static string GetPlayerCollectPuzzlePieceTreasureRoute(int userId) {
			return string.Format ("player/{0}/puzzlepiecetreasure", userId);
		}
		
		public static string GetFacebookSyncRoute(int userId) {
			return string.Format ("player/{0}/facebooksync", userId);
		}
		
		public static string GetPlayerUpdateRoute(int userId) {
			return string.Format ("player/{0}", userId);
		}
		
		public static string GetHiddenCollectibleTimerRoute(int userId, uint hiddenCollectibleId) {
			return string.Format ("player/{0}/hiddencollectible/{1}/timer", userId, hiddenCollectibleId);
		}
		
		/// <summary>
		/// Filled by pool threads and emptied by Update; every access is made under a lock on this
		/// list.
		/// </summary>
		private List<NetworkResponse> _responses = new List<NetworkResponse> ();
		/// <summary>
		/// Touched only by Update, so callbacks can run here without holding the lock.
		/// </summary>
		private List<NetworkResponse> _responsesToProcess = new List<NetworkResponse> ();
		
		public override void Start ()
		{
		}
		
		public override void Update ()
		{
			lock (_responses)
			{
				if(_responses.Count > 0)
				{
					Debug.Log("Start locking responses in Update");
					Debug.Log("Locking responses in Update ...");
					// Copying backwards reverses the order: a queue of [a, b, c] becomes [c, b,
					// a]. The backward loop below then runs a, b, c, which keeps the order of
					// arrival.
					for ( int i = _responses.Count - 1; i >= 0; i--)
					{
						_responsesToProcess.Add(_responses[i]);
						_responses.RemoveAt(i);
					}
					Debug.Log("Release lock on responses in Update");
				}
			}
			
			for (int i = _responsesToProcess.Count - 1; i >= 0; i--)
			{
				NetworkResponse response = this._responsesToProcess[i];
				
				// A "result" field goes to the success callback, an "error" field to the error
				// callback with its message, and any other reply gets a generic error.
				if (response.HasField("result"))
				{
					JSON result = response.GetField("result");
					Debug.Log(result);
					response.success.Execute(result);					
				}
				else if (response.HasField("error"))
				{
					JSON result = response.GetField("error");
					response.error.Execute( string.Format("Network Error - {0}", result.ToString("message")));
				}
				else
				{
					response.error.Execute ("Network Error - Cannot parse the www response.");
				}
				// Each reply is disposed and removed as soon as it is handled, so it is never run
				// twice.
				response.Dispose();
				this._responsesToProcess.RemoveAt(i);

			}
		}
		
		public override void Stop ()
		{
		}
		
		/// <summary>
		/// Runs once on a pool thread. Only a real timeout aborts the request, and EndGetResponse
		/// then throws the WebException that StateHandler handles.
		/// </summary>
		private static void TimeoutCallback(object state, bool timedOut)
		{
			if (timedOut) {
				Debug.Log ("TimeoutCallback");
				HttpWebRequest request = state as HttpWebRequest;
				if (request != null) 
				{
					request.Abort ();
				}
			}
		}
		
		/// <summary>
		/// Errors thrown while the request is being built or sent reach cbError at once on the
		/// calling thread; later replies reach it only through Update.
		/// </summary>
		public void SendRequest(string url, Dictionary<string, string> args, Action<JSON> cbResponse, Action<string> cbError)
		{
			try
			{
				Debug.Log ("Send Request A");
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create (URL + url);
				request.CachePolicy = new System.Net.Cache.RequestCachePolicy (System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
			    request.Proxy = null;
				request.ContentType = "application/json; charset=utf-8";
				
				Debug.Log ("Send Request B");
				
				// The "verb" entry sets the HTTP method and is removed from the caller's
				// dictionary, so it is not sent as a body field.
				if(args.ContainsKey(VERB))
				{
					request.Method = args[VERB];
					args.Remove(VERB);
				}
				
				Debug.Log ("Send Request C");
				
				// A body is written only when fields remain after the verb is removed; it is sent
				// before BeginGetResponse.
				if (args.Count > 0)
				{
					Debug.Log("Send Request C.1");
					string jsonAttrs = GetJSONAttributes (args);
					byte[] arrayData = Encoding.UTF8.GetBytes( jsonAttrs );
					request.Accept = "application/json";
					request.ContentLength = arrayData.Length;
					Stream stream = request.GetRequestStream ();
					stream.Write (arrayData, 0, arrayData.Length);
					stream.Close ();
					Debug.Log("Send Request C.5");
				}
				
				Debug.Log ("Send Request D");
	
				NetworkTransaction transaction = new NetworkTransaction(request, cbResponse, cbError);
				
				Debug.Log("Transaction address : " + transaction.httpRequest.Address.AbsolutePath);
				
				IAsyncResult asyncResult = request.BeginGetResponse(StateHandler, transaction);
				// Because executeOnlyOnce is true, the wait fires a single time, either when the
				// response completes or when the timeout expires.
				ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, TimeoutCallback, transaction.httpRequest, timeout, true);
				
				Debug.Log ("Send Request F");
			}
			catch (Exception e)
			{
				Debug.Log ("Send Request E");
				Debug.Log (e.Message);
				cbError (string.Format("Network Error - {0}", e.Message));
			}
		}
		
		/// <summary>
		/// Completes the response on a pool thread and starts the first chunked read of the body.
		/// </summary>
		private void StateHandler(IAsyncResult result)
		{
			Debug.Log ("StateHandler " + result.IsCompleted);
			try
			{
				NetworkTransaction transaction = (NetworkTransaction)result.AsyncState;

				Debug.Log("State Handles A");
				HttpWebRequest request = transaction.httpRequest;
			
				Debug.Log ("State Handles B");
			    transaction.httpResponse = (HttpWebResponse)request.EndGetResponse(result);
			
				Debug.Log ("State Handles C");
				transaction.stream = transaction.httpResponse.GetResponseStream();
			
				Debug.Log ("State Handles D");
				transaction.stream.BeginRead(transaction.buffer, 0, BUFFER_SIZE, new AsyncCallback(ResponseHandler), transaction);

				Debug.Log ("State Handles E");
			}
			catch (WebException e)
		    {
				Debug.Log ("\nResponseHandler Exception raised!");
				Debug.Log("\nMessage: "+e.Message);
				Debug.Log("\nStatus: "+e.Status);
				if (e.Response != null)
				{
					e.Response.Close();
				}
				// A failed or aborted request still queues a reply holding an empty object, which
				// Update routes by its fields like any other reply.
				NetworkTransaction transaction = (NetworkTransaction)result.AsyncState;
				transaction.response = new JSON();
				transaction.response.serialized = "{}";
				lock (_responses)
				{
					_responses.Add(new NetworkResponse(transaction));
				}
			}
		}
		
		/// <summary>
		/// Each call handles one chunk. A positive count appends the chunk and starts the next
		/// read, and a count of zero marks the end of the body.
		/// </summary>
		private void ResponseHandler(IAsyncResult result)
		{
			Debug.Log ("ResponseHandler");
			try
			{
				NetworkTransaction transaction = (NetworkTransaction)result.AsyncState;
		    	
				int read = transaction.stream.EndRead(result);
				if (read > 0)
		        {
			    	transaction.data.Append(Encoding.ASCII.GetString(transaction.buffer, 0, read));
					
					transaction.stream.BeginRead(transaction.buffer, 0, BUFFER_SIZE, new AsyncCallback(ResponseHandler), transaction);
				}
		   		else
		        {
					// Only bodies longer than one character are queued. A shorter body queues
					// nothing, so no callback runs for that request.
					if (transaction.data.Length > 1)
					{
						transaction.response = new JSON();
						transaction.response.serialized = transaction.data.ToString();

						Debug.Log("Transaction response : " + transaction.response.serialized);
						
						Debug.Log("Start lock on responses in ResponseHandler");
						lock (_responses)
						{
							Debug.Log("Locking on responses in ResponseHandler ...");
							_responses.Add(new NetworkResponse(transaction));
							Debug.Log("Response : " + transaction.response.serialized);
							Debug.Log("Release lock on responses in ResponseHandler");
						}
					}
					
					// The response and stream are closed once the body is finished, whether or not
					// anything was queued.
					transaction.httpResponse.Close();
			    	transaction.stream.Close();
		    	}
			}
			catch (WebException e) 
			{
				Debug.Log ("\nResponseHandler Exception raised!");
				Debug.Log("\nMessage: "+e.Message);
				Debug.Log("\nStatus: "+e.Status);
			}
		}
		
		/// <summary>
		/// Writes each pair as a quoted JSON string, so every value is sent as a string, e.g.
		/// {"a":"1"} becomes "{\n\"a\" : \"1\",\n\"mn\" : \"5555\"\n}".
		/// </summary>
		private string GetJSONAttributes (Dictionary<string, string> args)
		{
			string s = "{\n";
			foreach (string key in args.Keys)
			{
				s += "\"" + key + "\" : \"" + args[key] + "\"";
				s +=",\n";
			}
			// Because this fixed pair always comes last, the comma written after each earlier pair
			// never ends the object.
			s += "\"mn\" : \"5555\"";
			s += "\n}";
			
			return s;
		}
	}
}
