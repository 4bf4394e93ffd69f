using OwnionLang.Type;
using Prisaro.Asset;

namespace Prisaro.Helper
{
	public static class LeaveActivitiesHelper
	{
		public static TranslationTuple FindLastActivityOnStack(ActivityTranslations translations, bool containsChallenge, bool containsStoryQuest, bool containsPersonnalityStamp)
		{
			if (containsChallenge)
			{
				return translations.CHALLENGE_TUPLE;
			}
			if (containsPersonnalityStamp)
			{
				return translations.BRAVERY_SEAL_TUPLE;
			}
			return containsStoryQuest ? translations.QUEST_TUPLE : translations.COMPETITION_TUPLE;
		}
	}
}
