namespace OwnionLang.Type
{
	/// <summary>
	/// Where a text is: the translated file (its name under the language's folder) and the key in it.
	/// </summary>
	[System.Serializable]
	public class TranslationTuple
	{
		public string file = string.Empty;
		public string key = string.Empty;

		public TranslationTuple()
		{
		}
	}
}
