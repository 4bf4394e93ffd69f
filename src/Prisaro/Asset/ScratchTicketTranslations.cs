using OwnionLang.Type;
using UnityEngine;

namespace Prisaro.Asset
{
	public class ScratchTicketTranslations : ScriptableObject
	{
		[Header("PURCHASE_SCRATCHTICKET_CONFIRMATION_TITLE_TUPLE")]
		public TranslationTuple PURCHASE_SCRATCHTICKET_CONFIRMATION_TITLE_TUPLE = new TranslationTuple();

		[Header("PURCHASE_SCRATCHTICKET_CONFIRMATION_CONTENT_TUPLE")]
		public TranslationTuple PURCHASE_SCRATCHTICKET_CONFIRMATION_CONTENT_TUPLE = new TranslationTuple();
	}
}
