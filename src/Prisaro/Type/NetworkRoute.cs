using Prisaro.Type.Enum;

namespace Prisaro.Type
{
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
