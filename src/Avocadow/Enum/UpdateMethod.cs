namespace Avocadow.Enum
{
	public enum UpdateMethod
	{
		EVENT_DRIVEN,
		FRAME,
		TIMED,
		UNSCALED,
		UPDATE_1_NEAREST
	}
}
