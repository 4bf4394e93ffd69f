namespace Ownion.Event
{
	public static class EventIdProvider
	{
		private static int _lastId;

		public static int GetNextId(string name)
		{
			return ++_lastId;
		}
	}
}
