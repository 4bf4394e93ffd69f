using OwnionLang.Type;

namespace Prisaro.Type
{
	/// <summary>
	/// A reward in a partner game that a quest gave: its name there (translation), the code that activates it
	/// and the unix time the code ends (timetamp).
	/// </summary>
	public class CrossReward
	{
		public int questId;
		public string code = string.Empty;
		public int timetamp;
		public TranslationTuple nameTranslationTuple = new TranslationTuple();
	}
}
