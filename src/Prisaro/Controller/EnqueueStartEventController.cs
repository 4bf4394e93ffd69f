using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Puts an event among those that run one after the other once the session has started.
	/// </summary>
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
