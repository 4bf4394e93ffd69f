using Json.Parser;
using UnityEngine;

namespace Prisaro.Parser
{
	public class BundleIdentifierParser
	{
		public static readonly string BUNDLE_FILE = "BundleIdentifier";

		private static readonly string IDENTIFIER = "identifier";
		private static readonly string VERSION = "version";

		public static string Load(bool version)
		{
			JSON json = new JSON();
			json.serialized = Resources.Load<TextAsset>(BUNDLE_FILE).text;
			return json.ToString(version ? VERSION : IDENTIFIER);
		}
	}
}
