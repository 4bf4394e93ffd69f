using System.Collections.Generic;
using Ownion.Model;

namespace Prisaro.Model
{
	/// <summary>
	/// The game's web addresses by key (see URLKeyEnum) that ship with the application itself, there before any
	/// asset bundle is loaded.
	/// </summary>
	public class URLNotBundledModel : AbstractStateModel
	{
		/// <summary>The data file of the addresses, in Resources.</summary>
		public static readonly string JSON_URL = "JSON/Url/UrlsNotBundled";

		private Dictionary<string, string> _keyUrls = new Dictionary<string, string>();

		public Dictionary<string, string> keyUrls
		{
			get { return _keyUrls; }
			set { _keyUrls = value; }
		}
	}
}
