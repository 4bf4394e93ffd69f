using Prisaro.Asset;

namespace Prisaro.View
{
	public class InformativePopup : StandardPopup
	{
		public InformativePopupTranslations informativePopupTranslation;
	}
}
