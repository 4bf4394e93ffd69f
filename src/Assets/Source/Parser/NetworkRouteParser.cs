using System;
using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Assets.Source.Parser
{
	public class NetworkRouteParser
	{
		public static readonly string ROUTE_FILE = "routes";

		private static readonly string ROUTES = "routes";
		private static readonly string NAME = "name";
		private static readonly string VERB = "verb";
		private static readonly string URL = "url";

		public Dictionary<NetworkRouteName, NetworkRoute> Parse(string text)
		{
			JSON json = new JSON();
			json.serialized = text;

			Dictionary<NetworkRouteName, NetworkRoute> routes = new Dictionary<NetworkRouteName, NetworkRoute>();
			foreach (JSON route in json.ToArray<JSON>(ROUTES))
			{
				NetworkRouteName name = (NetworkRouteName)System.Enum.Parse(typeof(NetworkRouteName), route.ToString(NAME));
				NetworkRestfulVerb verb = (NetworkRestfulVerb)System.Enum.Parse(typeof(NetworkRestfulVerb), route.ToString(VERB));
				routes.Add(name, new NetworkRoute(route.ToString(URL), verb));
			}
			return routes;
		}
	}
}
