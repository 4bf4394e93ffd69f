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
			_currencyModel.AddDeltaToSoftCurrency(currencyEvent.softValue, currencyEvent.sourceType);
			_currencyModel.AddDeltaToHardCurrency(currencyEvent.hardValue, currencyEvent.sourceType);
		}
	}
}
