using Prisaro.Asset;

namespace Prisaro.View
{
	/// <summary>
	/// The popup that tells how an in-app purchase went: its title and content, from its translations.
	/// </summary>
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
