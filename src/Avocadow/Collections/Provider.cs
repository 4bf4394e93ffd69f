using System.Collections.Generic;

namespace Avocadow.Collections
{
	public class Provider<T>
	{
		private static Provider<T> _instance;

		private Dictionary<string, T> _values = new Dictionary<string, T>();

		public static Provider<T> instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new Provider<T>();
				}
				return _instance;
			}
		}

		public void Register(string key, T value)
		{
			_values[key] = value;
		}

		public T Get(string key)
		{
			T value;
			_values.TryGetValue(key, out value);
			return value;
		}
	}
}
