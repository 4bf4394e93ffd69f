// Stand-in for the game's server (not its code): an HTTP server on 127.0.0.1 that answers the routes of the
// client's route file. The client is pointed at it with the environment variable PRISARO_SERVER_URL (its url).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Server : IDisposable
	{
		public static readonly string METHOD_HEADER = "X-HTTP-Method-Override";
		public static readonly string AUTHORIZATION = "Authorization";

		private Game _game;
		private List<Route> _routes = Route.Load();
		private HttpListener _listener;
		private Thread _thread;
		private string _url;

		public Server(GameData data)
		{
			_game = new Game(data);
		}

		public Game game
		{
			get { return _game; }
		}

		public string url
		{
			get { return _url; }
		}

		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public void Start(int port)
		{
			_url = "http://127.0.0.1:" + port + "/";
			_listener = new HttpListener();
			_listener.Prefixes.Add(_url);
			_listener.Start();
			_thread = new Thread(Listen);
			_thread.IsBackground = true;
			_thread.Start();
		}

		public void Stop()
		{
			if (_listener != null)
			{
				_listener.Close();
				_listener = null;
			}
		}

		public void Dispose()
		{
			Stop();
		}

		private void Listen()
		{
			HttpListener listener = _listener;
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				Handle(context);
			}
		}

		private void Handle(HttpListenerContext context)
		{
			HttpStatusCode status = HttpStatusCode.OK;
			JObject answer;
			Call call = null;
			try
			{
				call = Read(context.Request);
				lock (_game)
				{
					answer = _game.Answer(call);
				}
			}
			catch (ServerError e)
			{
				status = e.status;
				answer = new JObject(new JProperty("error", e.Message));
			}
			catch (Exception e)
			{
				status = HttpStatusCode.InternalServerError;
				answer = new JObject(new JProperty("error", e.Message));
			}

			byte[] body = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
			try
			{
				HttpListenerResponse response = context.Response;
				response.StatusCode = (int)status;
				response.ContentType = "application/json";
				if (call != null && call.player != null)
				{
					response.AddHeader(AUTHORIZATION, call.player.token);
				}
				response.ContentLength64 = body.Length;
				response.OutputStream.Write(body, 0, body.Length);
				response.Close();
			}
			catch (Exception)
			{
				// the client or the listener went away
			}
		}

		private Call Read(HttpListenerRequest request)
		{
			string verb = request.Headers[METHOD_HEADER] != null ? request.Headers[METHOD_HEADER] : request.HttpMethod;
			string path = request.Url.AbsolutePath.TrimStart('/');
			foreach (Route route in _routes)
			{
				string[] parameters = route.Match(verb, path);
				if (parameters != null)
				{
					string body;
					using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
					{
						body = reader.ReadToEnd();
					}
					JObject args;
					try
					{
						args = body.Trim().Length == 0 ? new JObject() : JObject.Parse(body);
					}
					catch (JsonException)
					{
						throw new ServerError(HttpStatusCode.BadRequest, "the body is no JSON object");
					}
					return new Call(route.name, parameters, args, request.Headers[AUTHORIZATION]);
				}
			}
			throw new ServerError(HttpStatusCode.NotFound, "no route " + verb + " " + path);
		}
	}
}
