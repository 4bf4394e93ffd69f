using Prisaro.Type.Enum;

namespace Prisaro.Type
{
	public static class PopupList
	{
		public const int ANDROID_PERMISSION_INFORMATION_POPUP = (int)PopUpNames.INFORMATIVE;
		public const int AUTO_LOCGATION_SERVICE_POPUP_DEACTIVATED = (int)PopUpNames.PERMISSION_CHOICE;
	}
}
