// Stand-in for the game's server (not its code): a route of the client's route file, matched against requests.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Route
	{
		public string name;
		public string verb;
		public Regex pattern;

		public Route(string name, string verb, string url)
		{
			this.name = name;
			this.verb = verb;
			pattern = new Regex("^" + Regex.Replace(Regex.Escape(url), @"\\\{\d+}", "([^/]+)") + "$");
		}

		public string[] Match(string verb, string path)
		{
			Match match = pattern.Match(path);
			if (verb != this.verb || !match.Success)
			{
				return null;
			}
			string[] parameters = new string[match.Groups.Count - 1];
			for (int i = 0; i < parameters.Length; i++)
			{
				parameters[i] = System.Uri.UnescapeDataString(match.Groups[i + 1].Value);
			}
			return parameters;
		}

		public static List<Route> Load()
		{
			List<Route> routes = new List<Route>();
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("routes.json"))
			using (StreamReader reader = new StreamReader(stream))
			{
				foreach (JToken route in JObject.Parse(reader.ReadToEnd())["routes"])
				{
					routes.Add(new Route((string)route["name"], (string)route["verb"], (string)route["url"]));
				}
			}
			return routes;
		}
	}
}
