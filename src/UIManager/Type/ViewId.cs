using Prisaro.Type.Enum;

namespace UIManager.Type
{
	public static class ViewId
	{
		public const int SCRATCH_TICKET_CONGRATULATION = (int)PopUpNames.SCRATCH_TICKET_INFORMATIVE;
	}
}
