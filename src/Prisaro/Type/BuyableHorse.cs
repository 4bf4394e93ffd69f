using Prisaro.Helper;

namespace Prisaro.Type
{
	/// <summary>
	/// A horse the store sells, by its id (idWrapper).
	/// </summary>
	public class BuyableHorse
	{
		public IdentifierWrapper idWrapper = new IdentifierWrapper();
	}
}
