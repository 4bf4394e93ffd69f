using System.Collections.Generic;

namespace Ownion.Event
{
	public static class EventIdProvider
	{
		private static readonly List<string> _names = new List<string>();

		public static int GetNextId(string name)
		{
			_names.Add(name);
			return _names.Count;
		}

		public static string GetName(int id)
		{
			return id > 0 && id <= _names.Count ? _names[id - 1] : id.ToString();
		}
	}
}
