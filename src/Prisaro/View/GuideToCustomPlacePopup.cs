using Assets.Source.Type.Enum;
using OwnionLang.Model;
using Prisaro.Model;

namespace Prisaro.View
{
	public class GuideToCustomPlacePopup : NavigationPopup
	{
		public void FillGuideToCustomPlacePopup(CustomPlaceEnum customPlace, LangModel langModel, NavigationModel navigationModel)
		{
			FillPopup(navigationModel);
		}
	}
}
