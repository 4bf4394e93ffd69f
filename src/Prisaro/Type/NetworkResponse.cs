using Json.Parser;
using Signal;

namespace Prisaro.Type
{
	public class NetworkResponse
	{
		private JSON _json;
		private Signal<JSON> _success = new Signal<JSON>();
		private Signal<string> _error = new Signal<string>();

		public NetworkResponse(NetworkTransaction transaction)
		{
			_json = transaction.response;
			if (transaction.cbResponse != null)
			{
				_success.Bind(transaction.cbResponse);
			}
			if (transaction.cbError != null)
			{
				_error.Bind(transaction.cbError);
			}
		}

		public Signal<JSON> success
		{
			get { return _success; }
		}

		public Signal<string> error
		{
			get { return _error; }
		}

		public bool HasField(string key)
		{
			return _json.fields.ContainsKey(key);
		}

		public JSON GetField(string key)
		{
			return _json.ToJSON(key);
		}

		public void Dispose()
		{
			_success.Dispose();
			_error.Dispose();
		}
	}
}
