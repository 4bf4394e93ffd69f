namespace UIManager.InputSystem
{
	public static class InputZoneIdProvider
	{
		private static int _nextInputZoneId = 0;

		public static int GetNextInputZoneId()
		{
			return _nextInputZoneId++;
		}
	}
}
