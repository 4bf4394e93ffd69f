using Ownion.Controller;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class DequeueStartEventController : AbstractController
	{
		private StartingApplicationModel _startingApplicationModel;

		public override void CreationComplete()
		{
			_startingApplicationModel = GetModel<StartingApplicationModel>();
		}

		public override void Execute()
		{
			if (_startingApplicationModel.startEvents.Count == 0)
			{
				_startingApplicationModel.state = ModelState.READY;
				return;
			}
			MVCEvent next = _startingApplicationModel.startEvents.Values[0];
			_startingApplicationModel.startEvents.RemoveAt(0);
			Dispatcher.Dispatch(next);
		}
	}
}
