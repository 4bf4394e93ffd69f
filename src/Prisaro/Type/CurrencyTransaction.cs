using Prisaro.Type.Enum;

namespace Prisaro.Type
{
	public class CurrencyTransaction
	{
		private CurrencyEnum _currencyEnum;
		private int _amount;
		private SourceType _sourceType;

		public CurrencyTransaction(CurrencyEnum currencyEnum, int amount, SourceType sourceType)
		{
			_currencyEnum = currencyEnum;
			_amount = amount;
			_sourceType = sourceType;
		}

		public CurrencyEnum currencyEnum
		{
			get { return _currencyEnum; }
		}

		public int amount
		{
			get { return _amount; }
		}

		public SourceType sourceType
		{
			get { return _sourceType; }
		}
	}
}
