using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class GroomingController : AbstractController
	{
		private GroomingModel _groomingModel;

		public override void CreationComplete()
		{
			_groomingModel = GetModel<GroomingModel>();
		}

		public override void Execute()
		{
			GroomingEvent groomingEvent = GetEvent<GroomingEvent>();
			_groomingModel.Clean(groomingEvent.colliderIdx, groomingEvent.cleaningTime);
		}
	}
}
