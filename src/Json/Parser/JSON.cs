using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Json.Parser
{
	public class JSON
	{
		private Dictionary<string, object> _fields = new Dictionary<string, object>();

		public Dictionary<string, object> fields
		{
			get { return _fields; }
			set { _fields = value; }
		}

		public object this[string key]
		{
			get { return _fields.ContainsKey(key) ? _fields[key] : null; }
			set { _fields[key] = value; }
		}

		public string serialized
		{
			get { return ToToken(this).ToString(Formatting.None); }
			set { _fields = ((JSON)FromToken(JObject.Parse(value)))._fields; }
		}

		public int ToInt(string key)
		{
			return (int)To(key, typeof(int));
		}

		public uint ToUInt32(string key)
		{
			return (uint)To(key, typeof(uint));
		}

		public float ToFloat(string key)
		{
			return (float)To(key, typeof(float));
		}

		public bool ToBoolean(string key)
		{
			return (bool)To(key, typeof(bool));
		}

		public string ToString(string key)
		{
			return (string)To(key, typeof(string));
		}

		public JSON ToJSON(string key)
		{
			return this[key] as JSON;
		}

		public T[] ToArray<T>(string key)
		{
			object[] values = this[key] as object[];
			if (values == null)
			{
				values = new object[0];
			}
			return Array.ConvertAll(values, v => (T)Convert(v, typeof(T)));
		}

		public override string ToString()
		{
			return serialized;
		}

		private object To(string key, System.Type type)
		{
			return Convert(this[key], type);
		}

		private static object Convert(object value, System.Type type)
		{
			if (value == null)
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type.IsInstanceOfType(value))
			{
				return value;
			}
			if (type == typeof(bool) && value is string)
			{
				return ((string)value).ToLowerInvariant() == "true" || (string)value == "1";
			}
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		private static object FromToken(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					JSON json = new JSON();
					foreach (JProperty property in ((JObject)token).Properties())
					{
						json._fields[property.Name] = FromToken(property.Value);
					}
					return json;
				case JTokenType.Array:
					List<object> items = new List<object>();
					foreach (JToken item in (JArray)token)
					{
						items.Add(FromToken(item));
					}
					return items.ToArray();
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}

		private static JToken ToToken(object value)
		{
			JSON json = value as JSON;
			if (json != null)
			{
				JObject obj = new JObject();
				foreach (KeyValuePair<string, object> field in json._fields)
				{
					obj[field.Key] = ToToken(field.Value);
				}
				return obj;
			}
			System.Collections.IEnumerable list = value as System.Collections.IEnumerable;
			if (list != null && !(value is string))
			{
				JArray array = new JArray();
				foreach (object item in list)
				{
					array.Add(ToToken(item));
				}
				return array;
			}
			return new JValue(value);
		}
	}
}
