using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class CurrencyInitializationController : AbstractController
	{
		private CurrencyModel _currencyModel;

		public override void CreationComplete()
		{
			_currencyModel = GetModel<CurrencyModel>();
		}

		public override void Execute()
		{
			CurrencyEvent currencyEvent = GetEvent<CurrencyEvent>();
			_currencyModel.SetSoftCurrency(currencyEvent.softValue, SourceType.NONE);
			_currencyModel.SetHardCurrency(currencyEvent.hardValue, SourceType.NONE);
		}
	}
}
