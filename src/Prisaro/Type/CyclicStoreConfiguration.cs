namespace Prisaro.Type
{
	public class CyclicStoreConfiguration
	{
		private int _refreshPrice;
		private bool _hasDiscountOnRefreshPrice;
		private int[] _unlockPrices;
		private bool[] _hasDiscountOnUnlockPrices;

		public CyclicStoreConfiguration(int refreshPrice, bool hasDiscountOnRefreshPrice, int[] unlockPrices, bool[] hasDiscountOnUnlockPrices)
		{
			_refreshPrice = refreshPrice;
			_hasDiscountOnRefreshPrice = hasDiscountOnRefreshPrice;
			_unlockPrices = unlockPrices;
			_hasDiscountOnUnlockPrices = hasDiscountOnUnlockPrices;
		}

		public int refreshPrice
		{
			get { return _refreshPrice; }
		}

		public bool hasDiscountOnRefreshPrice
		{
			get { return _hasDiscountOnRefreshPrice; }
		}

		public int[] unlockPrices
		{
			get { return _unlockPrices; }
		}

		public bool[] hasDiscountOnUnlockPrices
		{
			get { return _hasDiscountOnUnlockPrices; }
		}
	}
}
