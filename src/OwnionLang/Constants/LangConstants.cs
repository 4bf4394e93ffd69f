namespace OwnionLang.Constants
{
	/// <summary>
	/// The player preference that keeps the language the player chose.
	/// </summary>
	public static class LangConstants
	{
		public const string LANG_PREFERENCE_KEY = "OwnionLang.Lang";
	}
}
