using Prisaro.Type.Enum;

namespace UIManager
{
	public static class BuyingConfirmationView
	{
		public enum BuyingConfirmationViewId
		{
			POPUP_CONFIRM_LEAVE_ACTIVITY = (int)PopUpNames.LEAVE_ACTIVITIES
		}
	}
}
