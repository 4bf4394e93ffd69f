using UnityEngine;

public static class MSDKGamePreferences
{
	public static readonly string CONTEXTUAL = "contextual_";
	public static readonly string PENDING_END_QUEST = "pending_end_quest";
	public static readonly string GROOM_COUNT_KEY = "groom_count_";
	public static readonly string WHEEDLE_COUNT_KEY = "wheedle_count_";
	public static readonly string PREF_MUSIC_VOLUME = "music_volume";
	public static readonly string PREF_SFX_VOLUME = "sfx_volume";
	public static readonly string SAVE_SCENE_ID = "save_scene_id";
	public static readonly string HOUSTON_NETWORK_ENVIRONMENT_KEY = "network_environment";

	private static readonly string PLAYER_ID = "player_id";

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static float GetFloat(string key, float defaultValue)
	{
		return PlayerPrefs.GetFloat(key, defaultValue);
	}

	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}

	public static void setPlayerId(int playerId)
	{
		PlayerPrefs.SetInt(PLAYER_ID, playerId);
	}

	public static string GetHoustonKey(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}
}
