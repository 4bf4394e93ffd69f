using Ownion.Model;
using Prisaro.Interface;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Signal;

namespace Prisaro.Model
{
	public class CurrencyModel : IModel, IPlayerDataModel
	{
		public static readonly string SOFT_CURRENCY = "soft_currency";
		public static readonly string HARD_CURRENCY = "hard_currency";

		private int _softCurrency;
		private int _hardCurrency;
		private Signal<int> _softCurrencyChanged = new Signal<int>();
		private Signal<CurrencyTransaction> _currencyTransactionDone = new Signal<CurrencyTransaction>();

		public int softCurrency
		{
			get { return _softCurrency; }
		}

		public int hardCurrency
		{
			get { return _hardCurrency; }
		}

		public Signal<int> softCurrencyChanged
		{
			get { return _softCurrencyChanged; }
		}

		public Signal<CurrencyTransaction> currencyTransactionDone
		{
			get { return _currencyTransactionDone; }
		}

		public void SetSoftCurrency(int value, SourceType source)
		{
			if (_softCurrency != value)
			{
				int amount = value - _softCurrency;
				_softCurrency = value;
				_softCurrencyChanged.Execute(value);
				_currencyTransactionDone.Execute(new CurrencyTransaction(CurrencyEnum.SOFT, amount, source));
			}
		}

		public void SetHardCurrency(int value, SourceType source)
		{
			if (_hardCurrency != value)
			{
				int amount = value - _hardCurrency;
				_hardCurrency = value;
				_currencyTransactionDone.Execute(new CurrencyTransaction(CurrencyEnum.HARD, amount, source));
			}
		}

		public void AddDeltaToSoftCurrency(int delta, SourceType source)
		{
			SetSoftCurrency(_softCurrency + delta, source);
		}

		public void AddDeltaToHardCurrency(int delta, SourceType source)
		{
			SetHardCurrency(_hardCurrency + delta, source);
		}

		public void ResetGameData()
		{
			_softCurrency = 0;
			_hardCurrency = 0;
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_softCurrencyChanged.Dispose();
			_currencyTransactionDone.Dispose();
		}
	}
}
