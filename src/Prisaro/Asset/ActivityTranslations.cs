using OwnionLang.Type;
using UnityEngine;

namespace Prisaro.Asset
{
	public class ActivityTranslations : ScriptableObject
	{
		public static readonly string ACTIVITY_VAR = "{:activity}";

		[Header("QUEST_TUPLE")]
		public TranslationTuple QUEST_TUPLE = new TranslationTuple();

		[Header("CHALLENGE_TUPLE")]
		public TranslationTuple CHALLENGE_TUPLE = new TranslationTuple();

		[Header("COMPETITION_TUPLE")]
		public TranslationTuple COMPETITION_TUPLE = new TranslationTuple();

		[Header("BRAVERY_SEAL_TUPLE")]
		public TranslationTuple BRAVERY_SEAL_TUPLE = new TranslationTuple();

		[Header("WINNING_SCROLL_TUPLE")]
		public TranslationTuple WINNING_SCROLL_TUPLE = new TranslationTuple();
	}
}
