using Prisaro.Type.Enum;

namespace UIManager
{
	/// <summary>
	/// Ids of views shown with PopupManager, by the name of their view's class.
	/// </summary>
	public static class ViewType
	{
		public const int ABSTRACTINAPPPURCHASEPOPUP = (int)PopUpNames.IN_APP_PURCHASE_INFORMATIVE;
	}
}
