using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ChangeCurrencyController : AbstractController
	{
		private CurrencyModel _currencyModel;

		public override void CreationComplete()
		{
			_currencyModel = GetModel<CurrencyModel>();
		}

		public override void Execute()
		{
			CurrencyEvent currencyEvent = GetEvent<CurrencyEvent>();
			_currencyModel.SetSoftCurrency(currencyEvent.softValue, currencyEvent.sourceType);
			_currencyModel.SetHardCurrency(currencyEvent.hardValue, currencyEvent.sourceType);
		}
	}
}
