/*
 * Adds currency, player metric and trophy handling: it binds three singleton models and
 * controllers for currency changes, metric loading, metric updates and saving, with no services.
 */
#region "Imports"
using Prisaro.Controller;
using Prisaro.Model;
using Prisaro.Event;
using Ownion.Context;
#endregion

namespace Prisaro.Context.Extension
{
	public class CurrencyExtension : AbstractContextExtension
	{
		#region "Public methods"
		public CurrencyExtension () : base()
		{}


		public override void BindExtensionModels ()
		{
			this.BindModelAsSingleton<CurrencyModel>();
			this.BindModelAsSingleton<PlayerMetricModel>();
			this.BindModelAsSingleton<TrophyModel>();
		}

		public override void BindExtensionControllers ()
		{
			// Both CHANGE and CHANGE_FROM_MSDK reach the same controller.
			this.BindController<ChangeCurrencyController>( CurrencyEvent.CHANGE );
			this.BindController<ChangeCurrencyController>( CurrencyEvent.CHANGE_FROM_MSDK );
			this.BindController<InitializeMetricController>( MetricEvent.RECEIVE_JSON );
			this.BindController<InitializeTrophyController>( TrophyEvent.INITIALIZE );
			// ADD and MODIFY_IF_GREATER both go to UpdateDirtyMetricController, while persisting
			// is a separate SAVE event with its own controller.
			this.BindController<UpdateDirtyMetricController>( UpdateMetricEvent.ADD );
			this.BindController<UpdateDirtyMetricController>( UpdateMetricEvent.MODIFY_IF_GREATER );
			this.BindController<SaveMetricController>( UpdateMetricEvent.SAVE );
		}

		public override void BindExtensionServices ()
		{
		}
		#endregion
	}
}
