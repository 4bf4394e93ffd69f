using Prisaro.Type.Enum;

namespace UIManager
{
	public static class PopupId
	{
		public const int INFORMATIVE_POPUP = (int)PopUpNames.INFORMATIVE;
		public const int CHALLENGE_POPUP = (int)PopUpNames.START_CHALLENGE;
		public const int PS_POPUP = (int)PopUpNames.PS_START;
		public const int ASK_LEAVE_ACTIVITY_POPUP = (int)PopUpNames.LEAVE_ACTIVITIES;
		public const int CUSTOM_PLACE_GUIDE_POPUP = (int)PopUpNames.CUSTOM_PLACE_GUIDE;
		public const int NAVIGATION_POPUP = (int)PopUpNames.TELEPORT;
		public const int TIMED_PACK_POPUP = (int)PopUpNames.TIMED_PACK;
		public const int LOADING_POPUP = (int)PopUpNames.LOADING;
	}
}
