using System.Collections.Generic;
using Ownion.Model;

namespace Prisaro.Model
{
	public class URLNotBundledModel : AbstractStateModel
	{
		public static readonly string JSON_URL = "JSON/Url/UrlsNotBundled";

		private Dictionary<string, string> _keyUrls = new Dictionary<string, string>();

		public Dictionary<string, string> keyUrls
		{
			get { return _keyUrls; }
			set { _keyUrls = value; }
		}
	}
}
