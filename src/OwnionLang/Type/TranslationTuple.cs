namespace OwnionLang.Type
{
	/// <summary>
	/// Where a text is: the translated file (its name under the language's folder) and the key in it; the same
	/// as the quest tool's.
	/// </summary>
	[System.Serializable]
	public class TranslationTuple : QuestTool.Text.TranslationTuple
	{
	}
}
