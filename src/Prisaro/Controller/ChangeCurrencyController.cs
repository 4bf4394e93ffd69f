using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Sets the player's currencies to the amounts the event gives.
	/// </summary>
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
