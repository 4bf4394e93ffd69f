// Stand-in for the Unity engine (not Unity's code): a web request. It does real HTTP with HttpWebRequest on a
// background thread; isDone turns true once the answer is in. When the environment variable
// PRISARO_SERVER_URL is set (e.g. http://127.0.0.1:5123/), its scheme, host and port replace those of every
// request's URL, so no run calls an address written in the code; unset, every request fails as an unreachable
// server does.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		public static readonly string SERVER_URL_SETTING = "PRISARO_SERVER_URL";

		private readonly object _lock = new object();
		private string _url;
		private HttpWebRequest _request;
		private volatile bool _isDone;
		private bool _disposed;
		private byte[] _bytes = new byte[0];
		private string _error;
		private Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			_url = Redirect(url);
			if (_url == null)
			{
				_error = "Cannot connect to destination host";
				_isDone = true;
				return;
			}
			Thread thread = new Thread(() => Run(postData, headers));
			thread.IsBackground = true;
			thread.Start();
		}

		public bool isDone
		{
			get { return _isDone; }
		}

		public string text
		{
			get { lock (_lock) { return Encoding.UTF8.GetString(_bytes); } }
		}

		public string error
		{
			get { lock (_lock) { return _error; } }
		}

		public Dictionary<string, string> responseHeaders
		{
			get { lock (_lock) { return _responseHeaders; } }
		}

		public void Dispose()
		{
			lock (_lock)
			{
				_disposed = true;
				if (_request != null && !_isDone)
				{
					_request.Abort();
				}
			}
		}

		private static string Redirect(string url)
		{
			string server = Environment.GetEnvironmentVariable(SERVER_URL_SETTING);
			if (string.IsNullOrEmpty(server))
			{
				return null;
			}
			Uri target = new Uri(server);
			UriBuilder builder = new UriBuilder(new Uri(url));
			builder.Scheme = target.Scheme;
			builder.Host = target.Host;
			builder.Port = target.Port;
			return builder.Uri.AbsoluteUri;
		}

		private void Run(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
				request.Proxy = null;
				request.KeepAlive = false;
				request.Method = postData != null ? "POST" : "GET";
				foreach (KeyValuePair<string, string> header in headers)
				{
					if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
					{
						request.ContentType = header.Value;
					}
					else
					{
						request.Headers[header.Key] = header.Value;
					}
				}
				lock (_lock)
				{
					_request = request;
					if (_disposed)
					{
						request.Abort();
					}
				}
				if (postData != null)
				{
					request.ContentLength = postData.Length;
					using (Stream stream = request.GetRequestStream())
					{
						stream.Write(postData, 0, postData.Length);
					}
				}
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				{
					Read(response, null);
				}
			}
			catch (WebException e)
			{
				HttpWebResponse response = e.Response as HttpWebResponse;
				if (response != null)
				{
					using (response)
					{
						Read(response, (int)response.StatusCode + " " + response.StatusDescription);
					}
				}
				else
				{
					lock (_lock)
					{
						_error = e.Message;
					}
				}
			}
			catch (Exception e)
			{
				lock (_lock)
				{
					_error = e.Message;
				}
			}
			_isDone = true;
		}

		private void Read(HttpWebResponse response, string error)
		{
			Dictionary<string, string> headers = new Dictionary<string, string>();
			headers["STATUS"] = "HTTP/" + response.ProtocolVersion + " " + (int)response.StatusCode + " " + response.StatusDescription;
			foreach (string name in response.Headers.AllKeys)
			{
				headers[name.ToUpperInvariant()] = response.Headers[name];
			}
			MemoryStream body = new MemoryStream();
			using (Stream stream = response.GetResponseStream())
			{
				byte[] buffer = new byte[4096];
				int read;
				while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					body.Write(buffer, 0, read);
				}
			}
			lock (_lock)
			{
				_responseHeaders = headers;
				_bytes = body.ToArray();
				_error = error;
			}
		}

		private bool _isBundle;
		private int _bundleVersion;
		private AssetBundle _assetBundle;

		private WWW(string url, int version)
		{
			_url = url;
			_isBundle = true;
			_bundleVersion = version;
			_isDone = true;
		}

		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
		{
			if (Caching.IsVersionCached(url, version))
			{
				return new WWW(url, version);
			}
			WWW www = new WWW(url, null, new Dictionary<string, string>());
			www._isBundle = true;
			www._bundleVersion = version;
			return www;
		}

		public float progress
		{
			get { return _isDone ? 1f : 0f; }
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (_assetBundle == null && _isBundle && _isDone && error == null)
				{
					Caching.Add(_url, _bundleVersion);
					_assetBundle = new AssetBundle(_url.Substring(_url.LastIndexOf('/') + 1));
				}
				return _assetBundle;
			}
		}
	}
}
