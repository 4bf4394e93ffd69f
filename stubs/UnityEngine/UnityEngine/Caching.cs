// Stand-in for the Unity engine (not Unity's code): the cache of downloaded asset bundles, kept in memory for the
// life of the process. A bundle is known by the file name of its URL (the URL's last part, no query) and its
// version, so a bundle downloaded from any address is found again by its bare name.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Caching
	{
		private static readonly Dictionary<string, List<int>> _versions = new Dictionary<string, List<int>>();

		public static bool ready
		{
			get { return true; }
		}

		public static bool IsVersionCached(string url, int version)
		{
			lock (_versions)
			{
				List<int> versions;
				return _versions.TryGetValue(KeyOf(url), out versions) && versions.Contains(version);
			}
		}

		internal static void Add(string url, int version)
		{
			lock (_versions)
			{
				string key = KeyOf(url);
				List<int> versions;
				if (!_versions.TryGetValue(key, out versions))
				{
					versions = new List<int>();
					_versions[key] = versions;
				}
				if (!versions.Contains(version))
				{
					versions.Add(version);
				}
			}
		}

		private static string KeyOf(string url)
		{
			int query = url.IndexOf('?');
			string path = query >= 0 ? url.Substring(0, query) : url;
			return path.Substring(path.LastIndexOf('/') + 1);
		}
	}
}
