#region "Imports"
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Ownion.Context;
#endregion

namespace Prisaro.Context.Extension
{
	public class TrainingExtension : AbstractContextExtension
	{
		#region "Public methods"
		public TrainingExtension () : base()
		{
		}

		public override void BindExtensionModels ()
		{
			this.BindModelAsSingleton<TrainersModel>();
			this.BindModelAsSingleton<PassiveTrainingModel>();
		}

		public override void BindExtensionControllers ()
		{
			this.BindController<InitializeTrainersController>( TrainerEvent.CONFIGURE );
			this.BindController<TrainingUIController>( TrainerEvent.UI_SELECT );
			this.BindController<TrainingUIController>( TrainerEvent.PURCHASE );
			this.BindController<TrainingUIController>( TrainingEvent.UI_SELECT_TRAINING );
			this.BindController<TrainingUIController>( TrainingEvent.UI_BACK );
			this.BindController<TrainingUIController>( TrainingEvent.START );
			this.BindController<TrainingUIController>( TrainingEvent.SKIP );
			this.BindController<TrainingUIController>( TrainingEvent.END );
		}
		#endregion
	}
}
