// Stand-in for the game's server (not its code): one request to a route, as the server answers it.
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Call
	{
		public string route;
		public string[] parameters;
		public JObject args;
		public string authorization;
		public Player player;

		public Call(string route, string[] parameters, JObject args, string authorization)
		{
			this.route = route;
			this.parameters = parameters;
			this.args = args;
			this.authorization = authorization;
		}
	}
}
