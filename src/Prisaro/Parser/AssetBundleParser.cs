using System.Collections.Generic;
using Json.Parser;
using Prisaro.Service;

namespace Prisaro.Parser
{
	public class AssetBundleParser
	{
		private static readonly string VERSION = "version";
		private static readonly string BUNDLES = "bundles";
		private static readonly string URL = "url";
		private static readonly string CRC = "crc";
		private static readonly string DEPENDENCIES = "dependencies";

		public static List<AssetBundleRef> Parse(string serialized, out int globalVersion)
		{
			JSON json = new JSON
			{
				serialized = serialized
			};
			globalVersion = json.ToInt(VERSION);
			if (!(json[BUNDLES] is object[]))
			{
				return null;
			}

			JSON[] bundles = json.ToArray<JSON>(BUNDLES);
			List<AssetBundleRef> references = new List<AssetBundleRef>();
			for (int i = 0; i < bundles.Length; i++)
			{
				references.Add(new AssetBundleRef(
					bundles[i].ToString(URL),
					bundles[i].ToUInt32(VERSION),
					bundles[i].ToUInt32(CRC),
					new List<string>(bundles[i].ToArray<string>(DEPENDENCIES))));
			}
			return references;
		}
	}
}
