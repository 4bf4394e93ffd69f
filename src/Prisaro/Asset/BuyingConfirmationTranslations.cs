using OwnionLang.Type;
using UnityEngine;

namespace Prisaro.Asset
{
	public class BuyingConfirmationTranslations : ScriptableObject
	{
		[Header("BUYING_CONFIRMATION_TITLE_TUPLE")]
		public TranslationTuple BUYING_CONFIRMATION_TITLE_TUPLE = new TranslationTuple();

		[Header("BUYING_CONFIRMATION_CONTENT_TUPLE")]
		public TranslationTuple BUYING_CONFIRMATION_CONTENT_TUPLE = new TranslationTuple();

		[Header("BUYING_SKIP_TIMER_TITLE_TUPLE")]
		public TranslationTuple BUYING_SKIP_TIMER_TITLE_TUPLE = new TranslationTuple();

		[Header("BUYING_SKIP_TIMER_CONTENT_TUPLE")]
		public TranslationTuple BUYING_SKIP_TIMER_CONTENT_TUPLE = new TranslationTuple();

		[Header("LEAVE_ACTIVITY_TITLE_TUPLE")]
		public TranslationTuple LEAVE_ACTIVITY_TITLE_TUPLE = new TranslationTuple();
	}
}
