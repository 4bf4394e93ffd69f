using System.Collections.Generic;
using Signal;

namespace Avocadow.Type
{
	public class Blackboard
	{
		private Dictionary<string, object> _values = new Dictionary<string, object>();
		private Signal<string> _dataChanged = new Signal<string>();

		public Signal<string> dataChanged
		{
			get { return _dataChanged; }
		}

		public T Get<T>(string key)
		{
			object value;
			if (_values.TryGetValue(key, out value))
			{
				return (T)value;
			}
			return default(T);
		}

		public void Set<T>(string key, T value)
		{
			_values[key] = value;
			_dataChanged.Execute(key);
		}
	}
}
