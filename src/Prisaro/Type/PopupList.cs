using Prisaro.Type.Enum;

namespace Prisaro.Type
{
	/// <summary>
	/// Ids of the popups that the Android permission mediators show with PopupManager: the informative popup that
	/// says why a permission is asked for, and the choice shown once the player said never to ask again.
	/// </summary>
	public static class PopupList
	{
		public const int ANDROID_PERMISSION_INFORMATION_POPUP = (int)PopUpNames.INFORMATIVE;
		public const int AUTO_LOCGATION_SERVICE_POPUP_DEACTIVATED = (int)PopUpNames.PERMISSION_CHOICE;
	}
}
