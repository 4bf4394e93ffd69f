using Prisaro.Type.Enum;

namespace UIManager
{
	public enum PopupIdEnum
	{
		GENERIC = (int)PopUpNames.CHOICE
	}
}
