using Prisaro.Helper;

namespace Prisaro.Type
{
	public class BuyableHorse
	{
		public static readonly string BUYABLE_HORSES_TRANSLATION_FILE = "BuyableHorses";

		private IdentifierWrapper _idWrapper;
		private string _localizedNameKey;
		private string _thumbnailName;

		public BuyableHorse(uint id, string localizedNameKey, string thumbnailName)
		{
			_idWrapper = new IdentifierWrapper(id);
			_localizedNameKey = localizedNameKey;
			_thumbnailName = thumbnailName;
		}

		public IdentifierWrapper idWrapper
		{
			get { return _idWrapper; }
		}

		public string localizedNameKey
		{
			get { return _localizedNameKey; }
		}

		public string thumbnailName
		{
			get { return _thumbnailName; }
		}
	}
}
