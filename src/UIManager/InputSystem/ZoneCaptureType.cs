namespace UIManager.InputSystem
{
	public static class ZoneCaptureType
	{
		public const int STATE = 0;
	}
}
