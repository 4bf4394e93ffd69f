using Prisaro.Asset;

namespace Prisaro.View
{
	public class GetCurrencyPopup : StandardPopup
	{
		public GetCurrencyTranslations currencyTranslations;
	}
}
