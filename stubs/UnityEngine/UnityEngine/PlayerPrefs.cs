// Stand-in for the Unity engine (not Unity's code): the player's preferences, kept for as long as the program
// runs.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

		public static bool HasKey(string key)
		{
			return _strings.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			string value;
			return _strings.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			_strings[key] = value;
		}

		public static void DeleteKey(string key)
		{
			_strings.Remove(key);
		}

		/// <summary>Unity writes the preferences to disk; here they live in memory.</summary>
		public static void Save()
		{
		}
	}
}
