using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class LoadingScreenController : AbstractController
	{
		private LoadingModel _loadingModel;

		public override void CreationComplete()
		{
			_loadingModel = GetModel<LoadingModel>();
		}

		public override void Execute()
		{
			if (evt.id == LoadingScreenEvent.LOADING)
			{
				_loadingModel.StartLoading(GetEvent<LoadingScreenEvent>().source);
			}
			else if (evt.id == LoadingScreenEvent.LOADED)
			{
				_loadingModel.EndLoading(GetEvent<LoadingScreenEvent>().source);
				if (!_loadingModel.hasPendingSource)
				{
					Dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.ALL_LOADED));
				}
			}
			else
			{
				_loadingModel.AllLoaded();
			}
		}
	}
}
