namespace UIManager.InputSystem
{
	/// <summary>
	/// The kind of input a zone is registered for (RegisterInputZone's captureType). STATE: the pointer's own
	/// state, pressed, each move and released (the map's drag, the scratch ticket's scratching).
	/// </summary>
	public static class ZoneCaptureType
	{
		public const int STATE = 0;
	}
}
