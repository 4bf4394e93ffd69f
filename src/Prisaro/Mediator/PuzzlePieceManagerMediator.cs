using Ownion.Mediator;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Mediator
{
	public class PuzzlePieceManagerMediator : AbstractMediator
	{
		public static readonly object externalLoading = new object();

		public PuzzlePieceManagerMediator() { }

		public override void Initialize()
		{
			WaitModel<MapModel>();
		}

		public override void ModelsReady()
		{
			Dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADED, externalLoading));
		}
	}
}
