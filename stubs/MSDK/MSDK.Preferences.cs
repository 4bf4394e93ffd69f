// Stand-in for the maker's mobile SDK (not its code): the game preferences it keeps on the device, and the
// "Houston" keys (remote settings). Both are kept in memory for the life of the process, like PlayerPrefs:
// a read answers the value last written under the key, or the given default.
using System.Collections.Generic;

public static partial class MSDK
{
	private static Dictionary<string, object> _storedValues = new Dictionary<string, object>();

	private static Dictionary<string, string> _houstonKeys = new Dictionary<string, string>();

	private static int _preferencesPlayerId = -1;

	/// <summary>The player the preferences are written for (-1 before one is set).</summary>
	public static int GamePreferences_GetPlayerId()
	{
		return _preferencesPlayerId;
	}

	/// <summary>Sets the player the preferences are written for.</summary>
	public static void GamePreferences_SetPlayerId(int playerId)
	{
		_preferencesPlayerId = playerId;
	}

	public static int GamePreferences_GetInt(string key, int defaultValue)
	{
		object value;
		if (_storedValues.TryGetValue(key, out value) && value is int)
			return (int)value;
		return defaultValue;
	}

	public static void GamePreferences_SetInt(string key, int value)
	{
		_storedValues[key] = value;
	}

	public static float GamePreferences_GetFloat(string key, float defaultValue)
	{
		object value;
		if (_storedValues.TryGetValue(key, out value) && value is float)
			return (float)value;
		return defaultValue;
	}

	public static void GamePreferences_SetFloat(string key, float value)
	{
		_storedValues[key] = value;
	}

	public static string GamePreferences_GetString(string key, string defaultValue)
	{
		object value;
		if (_storedValues.TryGetValue(key, out value) && value is string)
			return (string)value;
		return defaultValue;
	}

	public static void GamePreferences_SetString(string key, string value)
	{
		_storedValues[key] = value;
	}

	public static bool GamePreferences_HasKey(string key)
	{
		return _storedValues.ContainsKey(key);
	}

	public static void GamePreferences_DeleteKey(string key)
	{
		_storedValues.Remove(key);
	}

	/// <summary>The remote setting under the key, or the default while it has none.</summary>
	public static string Houston_GetKey(string key, string defaultValue)
	{
		string value;
		if (_houstonKeys.TryGetValue(key, out value))
			return value;
		return defaultValue;
	}

	/// <summary>Gives the remote setting a value, as the remote service would have sent it.</summary>
	public static void Houston_SetKey(string key, string value)
	{
		_houstonKeys[key] = value;
	}
}
