namespace Prisaro.Type
{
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

		public int amount
		{
			get { return _hardCurrency > 0 ? _hardCurrency : _softCurrency; }
		}

		public int Discounted(uint discount)
		{
			return (int)System.Math.Floor(amount * (100f - discount) / 100f);
		}

		public bool isHardCurrency
		{
			get { return _hardCurrency > 0; }
		}

		public bool isSoftCurrency
		{
			get { return _hardCurrency <= 0 && _softCurrency > 0; }
		}

		public bool isRealCurrency
		{
			get { return _isRealCurrency; }
		}

		public float realCurrency
		{
			get { return _realCurrency; }
			set
			{
				_realCurrency = value;
				_isRealCurrency = true;
			}
		}

		public string formattedRealCurrency
		{
			get { return _formattedRealCurrency; }
			set { _formattedRealCurrency = value; }
		}
	}
}
