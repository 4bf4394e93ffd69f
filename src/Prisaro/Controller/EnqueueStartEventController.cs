using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class EnqueueStartEventController : AbstractController
	{
		private StartingApplicationModel _startingApplicationModel;

		public override void CreationComplete()
		{
			_startingApplicationModel = GetModel<StartingApplicationModel>();
		}

		public override void Execute()
		{
			StartingApplicationEvent startEvent = GetEvent<StartingApplicationEvent>();
			_startingApplicationModel.startEvents[startEvent.eventIdx] = startEvent.registeredEvent;
		}
	}
}
