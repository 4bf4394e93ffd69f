namespace Prisaro.Type
{
	/// <summary>
	/// What an item costs: hard or soft currency, or real money once the platform's store has priced it.
	/// </summary>
	public class Price
	{
		private int _hardCurrency;
		private int _softCurrency;
		private float _realCurrency;
		private string _formattedRealCurrency = string.Empty;
		private bool _isRealCurrency;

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

		/// <summary>The amount in the price's in-game currency: hard currency if any, else soft currency.</summary>
		public int amount
		{
			get { return _hardCurrency > 0 ? _hardCurrency : _softCurrency; }
		}

		public bool isHardCurrency
		{
			get { return _hardCurrency > 0; }
		}

		public bool isSoftCurrency
		{
			get { return _hardCurrency <= 0 && _softCurrency > 0; }
		}

		/// <summary>Whether the price is in real money (set by the platform's store).</summary>
		public bool isRealCurrency
		{
			get { return _isRealCurrency; }
		}

		/// <summary>The price in real money; setting it makes the price a real money one.</summary>
		public float realCurrency
		{
			get { return _realCurrency; }
			set
			{
				_realCurrency = value;
				_isRealCurrency = true;
			}
		}

		/// <summary>The real money price as the platform's store writes it (with its currency).</summary>
		public string formattedRealCurrency
		{
			get { return _formattedRealCurrency; }
			set { _formattedRealCurrency = value; }
		}
	}
}
