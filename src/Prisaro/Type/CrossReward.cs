using OwnionLang.Type;

namespace Prisaro.Type
{
	public class CrossReward
	{
		public int questId;
		public string code = string.Empty;
		public int timetamp;
		public TranslationTuple nameTranslationTuple = new TranslationTuple();
	}
}
