using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Service;

namespace Prisaro.Controller
{
	public class ForceLoadingScreenController : AbstractController
	{
		private ForceLoadingScreenService _forceLoadingScreenService;

		public override void CreationComplete()
		{
			_forceLoadingScreenService = GetService<ForceLoadingScreenService>();
		}

		public override void Execute()
		{
			if (evt.id == ForceLoadingScreenEvent.FORCE_LOADING)
			{
				Dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADING, _forceLoadingScreenService));
				_forceLoadingScreenService.Force(GetEvent<ForceLoadingScreenEvent>().loadingDuration);
			}
			else
			{
				Dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADED, _forceLoadingScreenService));
			}
		}
	}
}
