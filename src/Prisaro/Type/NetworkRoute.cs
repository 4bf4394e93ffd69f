using Prisaro.Type.Enum;

namespace Prisaro.Type
{
	/// <summary>
	/// A route of the game server: its url format ({0}.. take the route parameters) and its verb.
	/// </summary>
	public class NetworkRoute
	{
		private string _url;
		private NetworkRestfulVerb _verb;

		public NetworkRoute(string url, NetworkRestfulVerb verb)
		{
			_url = url;
			_verb = verb;
		}

		public string Url
		{
			get { return _url; }
		}

		public NetworkRestfulVerb Verb
		{
			get { return _verb; }
		}
	}
}
