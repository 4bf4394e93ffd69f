using OwnionLang.Type;
using UnityEngine;

namespace Prisaro.Asset
{
	public class GetCurrencyTranslations : ScriptableObject
	{
		[Header("GET_CURRENCY_TITLE_TUPLE")]
		public TranslationTuple GET_CURRENCY_TITLE_TUPLE = new TranslationTuple();

		[Header("GET_CURRENCY_CONTENT_TUPLE")]
		public TranslationTuple GET_CURRENCY_CONTENT_TUPLE = new TranslationTuple();

		[Header("SOFT_CURRENCY_TUPLE")]
		public TranslationTuple SOFT_CURRENCY_TUPLE = new TranslationTuple();

		[Header("HARD_CURRENCY_TUPLE")]
		public TranslationTuple HARD_CURRENCY_TUPLE = new TranslationTuple();
	}
}
