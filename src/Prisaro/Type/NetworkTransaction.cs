using System;
using System.IO;
using System.Net;
using System.Text;
using Json.Parser;
using Prisaro.Service;

namespace Prisaro.Type
{
	public class NetworkTransaction
	{
		private HttpWebRequest _httpRequest;
		private HttpWebResponse _httpResponse;
		private Stream _stream;
		private byte[] _buffer = new byte[NetworkHttpService.BUFFER_SIZE];
		private StringBuilder _data = new StringBuilder();
		private JSON _response;
		private Action<JSON> _cbResponse;
		private Action<string> _cbError;

		public NetworkTransaction(HttpWebRequest httpRequest, Action<JSON> cbResponse, Action<string> cbError)
		{
			_httpRequest = httpRequest;
			_cbResponse = cbResponse;
			_cbError = cbError;
		}

		public HttpWebRequest httpRequest
		{
			get { return _httpRequest; }
		}

		public HttpWebResponse httpResponse
		{
			get { return _httpResponse; }
			set { _httpResponse = value; }
		}

		public Stream stream
		{
			get { return _stream; }
			set { _stream = value; }
		}

		public byte[] buffer
		{
			get { return _buffer; }
		}

		public StringBuilder data
		{
			get { return _data; }
		}

		public JSON response
		{
			get { return _response; }
			set { _response = value; }
		}

		public Action<JSON> cbResponse
		{
			get { return _cbResponse; }
		}

		public Action<string> cbError
		{
			get { return _cbError; }
		}
	}
}
