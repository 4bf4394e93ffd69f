namespace OwnionLang.Type
{
	[System.Serializable]
	public class TranslationTuple : QuestTool.Text.TranslationTuple
	{
	}
}
