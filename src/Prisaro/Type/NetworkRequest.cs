using System;
using System.Collections.Generic;
using System.Text;
using Json.Parser;
using Prisaro.Service;
using Signal;
using UnityEngine;

namespace Prisaro.Type
{
	public class NetworkRequest
	{
		private static readonly string METHOD_HEADER = "X-HTTP-Method-Override";

		private string _url;
		private Dictionary<string, string> _args;
		private Dictionary<string, string> _headers;
		private string _debugServerURL;
		private WWW _www;
		private int _resendCount;
		private bool _handleManually;
		private JSON _response;

		private Signal<bool> _done = new Signal<bool>();
		private Signal<JSON> _success = new Signal<JSON>();
		private Signal<bool> _error = new Signal<bool>();

		public NetworkRequest(string url, Dictionary<string, string> args, Dictionary<string, string> headers, Action<JSON> cbResponse, Action<bool> cbError, string debugServerURL)
		{
			_url = url;
			_args = new Dictionary<string, string>(args);
			_headers = headers;
			_debugServerURL = debugServerURL;
			BindCallbacks(cbResponse, cbError);
		}

		#region properties

		public string url
		{
			get { return _url; }
		}

		public WWW www
		{
			get { return _www; }
		}

		public int resendCount
		{
			get { return _resendCount; }
		}

		public bool handleManually
		{
			get { return _handleManually; }
		}

		public bool isDone
		{
			get { return _www != null && _www.isDone; }
		}

		public JSON response
		{
			get
			{
				if (_response == null && isDone)
				{
					_response = new JSON();
					string text = _www.text;
					if (!string.IsNullOrEmpty(text))
					{
						_response.serialized = text;
					}
				}
				return _response;
			}
		}

		public Signal<bool> done
		{
			get { return _done; }
		}

		public Signal<JSON> success
		{
			get { return _success; }
		}

		public Signal<bool> error
		{
			get { return _error; }
		}

		#endregion

		public void Send()
		{
			string server = string.IsNullOrEmpty(_debugServerURL) ? NetworkService.GetEnvironmentUrl() : _debugServerURL;
			byte[] postData = null;
			if (_args.Count > 0)
			{
				JSON body = new JSON();
				foreach (KeyValuePair<string, string> arg in _args)
				{
					body[arg.Key] = arg.Value;
				}
				postData = Encoding.UTF8.GetBytes(body.serialized);
			}
			_response = null;
			_www = new WWW(server + _url, postData, _headers);
		}

		public void Resend()
		{
			_www.Dispose();
			_resendCount++;
			Send();
		}

		public bool IsEmpty()
		{
			return _args.Count == 0;
		}

		public bool MergeIfSameTarget(NetworkRequest request, Action<JSON> cbSuccess, Action<bool> cbError)
		{
			if (request._url != _url || Verb(request) != Verb(this))
			{
				return false;
			}
			foreach (KeyValuePair<string, string> arg in request._args)
			{
				_args[arg.Key] = arg.Value;
			}
			BindCallbacks(cbSuccess, cbError);
			return true;
		}

		private void BindCallbacks(Action<JSON> cbSuccess, Action<bool> cbError)
		{
			if (cbSuccess != null)
			{
				_success.Bind(cbSuccess);
			}
			if (cbError != null)
			{
				_error.Bind(cbError);
				_handleManually = true;
			}
		}

		private static string Verb(NetworkRequest request)
		{
			string verb;
			request._headers.TryGetValue(METHOD_HEADER, out verb);
			return verb;
		}
	}
}
