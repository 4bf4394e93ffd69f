using Prisaro.Asset;

namespace Prisaro.View
{
	public class InAppPurchasePopup : StandardPopup
	{
		public InAppPurchasePopupTranslations translations;

		public void Fill(string title, string content)
		{
			UpdateText(InformativePopupTranslations.TITLE, title);
			UpdateText(InformativePopupTranslations.CONTENT, content);
		}
	}
}
