using Prisaro.Asset;

namespace Prisaro.View
{
	public class GiftBoxSendGiftCutView : SendGiftPopup
	{
		public void FillPopup(string content)
		{
			UpdateText(InformativePopupTranslations.CONTENT, content);
		}
	}
}
