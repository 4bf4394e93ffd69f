using Ownion.Event;
using Ownion.Service;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Service
{
	public class StartingApplicationService : AbstractService
	{
		private LoadingModel _loadingModel;

		public override void Start()
		{
			_loadingModel = GetModel<LoadingModel>();
			_loadingModel.allObjectLoaded.Bind(AllObjectLoadedHandler);
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		private void AllObjectLoadedHandler(bool loaded)
		{
			Dispatcher.Dispatch(new MVCEvent(StartingApplicationEvent.DEQUEUE_START_EVENT));
		}

		public override void Stop()
		{
			_loadingModel.allObjectLoaded.Unbind(AllObjectLoadedHandler);
		}
	}
}
