using Prisaro.Type.Enum;

namespace UIManager
{
	public static class ViewType
	{
		public const int ABSTRACTINAPPPURCHASEPOPUP = (int)PopUpNames.IN_APP_PURCHASE_INFORMATIVE;
	}
}
