namespace OwnionLang.Constants
{
	public static class LangConstants
	{
		public const string LANG_PREFERENCE_KEY = "OwnionLang.Lang";
	}
}
