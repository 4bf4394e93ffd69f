using OwnionLang.Type;
using UnityEngine;

namespace Prisaro.Asset
{
	public class InformativePopupTranslations : ScriptableObject
	{
		public static readonly string TITLE = "Title";
		public static readonly string CONTENT = "ContentText";

		[Header("INFORMATIVE_DEFAULT_TITLE")]
		public TranslationTuple INFORMATIVE_DEFAULT_TITLE = new TranslationTuple();

		[Header("REACH_HORSES_COUNT_LIMIT_TITLE_TUPLE")]
		public TranslationTuple REACH_HORSES_COUNT_LIMIT_TITLE_TUPLE = new TranslationTuple();

		[Header("REACH_HORSES_COUNT_LIMIT_CONTENT_TUPLE")]
		public TranslationTuple REACH_HORSES_COUNT_LIMIT_CONTENT_TUPLE = new TranslationTuple();
	}
}
