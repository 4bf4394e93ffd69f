namespace Prisaro.Type
{
	/// <summary>
	/// What an item costs.
	/// </summary>
	public class Price
	{
		private int _hardCurrency;
		private int _softCurrency;

		public Price(int hardCurrency, int softCurrency)
		{
			_hardCurrency = hardCurrency;
			_softCurrency = softCurrency;
		}

		public int hardCurrency
		{
			get { return _hardCurrency; }
		}

		public int softCurrency
		{
			get { return _softCurrency; }
		}
	}
}
