using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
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
