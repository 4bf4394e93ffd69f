namespace UIManager.InputSystem
{
	/// <summary>
	/// Gives each input zone its own id (from 0 up; -1 stays free for 'no zone').
	/// </summary>
	public static class InputZoneIdProvider
	{
		private static int _nextInputZoneId = 0;

		public static int GetNextInputZoneId()
		{
			return _nextInputZoneId++;
		}
	}
}
