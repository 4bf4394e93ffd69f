#region "Imports"
using Prisaro.Model;
using Ownion.Context;
#endregion

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// Plugs the horses' training into a context: the trainers and their trainings.
	/// </summary>
	public class TrainingExtension : AbstractContextExtension
	{
		#region "Public methods"
		public TrainingExtension () : base()
		{
		}

		public override void BindExtensionModels ()
		{
			this.BindModelAsSingleton<TrainersModel>();
		}
		#endregion
	}
}
