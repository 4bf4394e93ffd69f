using System.Collections.Generic;

namespace Avocadow.Collections
{
	public class Provider<T>
	{
		private static Provider<T> _instance;

		private Dictionary<object, T> _values = new Dictionary<object, T>();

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

		public void Register(object key, T value)
		{
			_values[key] = value;
		}

		public T Get(object key)
		{
			T value;
			_values.TryGetValue(key, out value);
			return value;
		}

		public void Remove(object key)
		{
			_values.Remove(key);
		}
	}
}
