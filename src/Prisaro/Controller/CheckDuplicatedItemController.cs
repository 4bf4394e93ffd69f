using Ownion.Controller;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;

namespace Prisaro.Controller
{
	public class CheckDuplicatedItemController : AbstractController
	{
		private StartingApplicationModel _startingApplicationModel;
		private DuplicatedItemsService _duplicatedItemsService;

		public override void CreationComplete()
		{
			_startingApplicationModel = GetModel<StartingApplicationModel>();
			_duplicatedItemsService = GetService<DuplicatedItemsService>();
		}

		public override void Execute()
		{
			_duplicatedItemsService.CheckDuplicatedItems();

			if (_duplicatedItemsService.isWorking)
			{
				_duplicatedItemsService.allDuplicateItemsRemoved.Bind(AllDuplicateItemsRemovedHandler);
			}
			else
			{
				Next();
			}
		}

		private void AllDuplicateItemsRemovedHandler(int count)
		{
			_duplicatedItemsService.allDuplicateItemsRemoved.Unbind(AllDuplicateItemsRemovedHandler);
			Next();
		}

		private void Next()
		{
			if (_startingApplicationModel.state != ModelState.READY)
			{
				Dispatcher.Dispatch(new MVCEvent(StartingApplicationEvent.DEQUEUE_START_EVENT));
			}
		}
	}
}
