using System.Collections.Generic;
using Ownion.Model;

namespace Prisaro.Model
{
	/// <summary>
	/// The game's web addresses by key (see URLKeyEnum) that come with the game's data bundle, read once the
	/// bundles are loaded.
	/// </summary>
	public class URLModel : AbstractStateModel
	{
		/// <summary>The data file of the addresses, in the game's data bundle (or Resources).</summary>
		public static readonly string JSON_URL = "JSON/Url/Urls";

		private Dictionary<string, string> _keyUrls = new Dictionary<string, string>();

		public Dictionary<string, string> keyUrls
		{
			get { return _keyUrls; }
			set { _keyUrls = value; }
		}
	}
}
