using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Makes the horse dirty again, for a new grooming.
	/// </summary>
	public class ResetGroomingController : AbstractController
	{
		private GroomingModel _groomingModel;

		public override void CreationComplete()
		{
			_groomingModel = GetModel<GroomingModel>();
		}

		public override void Execute()
		{
			_groomingModel.ResetCleaning();
		}
	}
}
