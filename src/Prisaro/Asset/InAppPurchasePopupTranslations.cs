using OwnionLang.Type;
using UnityEngine;

namespace Prisaro.Asset
{
	public class InAppPurchasePopupTranslations : ScriptableObject
	{
		[Header("SUCCESS_TITLE_TUPLE")]
		public TranslationTuple SUCCESS_TITLE_TUPLE = new TranslationTuple();

		[Header("SUCCESS_CONTENT_TUPLE")]
		public TranslationTuple SUCCESS_CONTENT_TUPLE = new TranslationTuple();

		[Header("ERROR_TITLE_TUPLE")]
		public TranslationTuple ERROR_TITLE_TUPLE = new TranslationTuple();

		[Header("ERROR_CONTENT_TUPLE")]
		public TranslationTuple ERROR_CONTENT_TUPLE = new TranslationTuple();

		[Header("CANCEL_TITLE_TUPLE")]
		public TranslationTuple CANCEL_TITLE_TUPLE = new TranslationTuple();

		[Header("CANCEL_CONTENT_TUPLE")]
		public TranslationTuple CANCEL_CONTENT_TUPLE = new TranslationTuple();
	}
}
