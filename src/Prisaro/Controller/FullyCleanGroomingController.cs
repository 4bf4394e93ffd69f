using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Makes the horse clean all over at once.
	/// </summary>
	public class FullyCleanGroomingController : AbstractController
	{
		private GroomingModel _groomingModel;

		public override void CreationComplete()
		{
			_groomingModel = GetModel<GroomingModel>();
		}

		public override void Execute()
		{
			_groomingModel.CleanAll();
		}
	}
}
