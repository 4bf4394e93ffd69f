// Stand-in for the game's server (not its code): one request to a route, as the server answers it.
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>
	/// A route's call: its name, the url's parameters, the body's arguments, the AUTHORIZATION the client sent;
	/// once answered, the player it was about (its token goes back in the answer).
	/// </summary>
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
