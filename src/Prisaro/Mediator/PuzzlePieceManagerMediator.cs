using Ownion.Mediator;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Mediator
{
	/// <summary>
	/// Manages the map's puzzle pieces. The scene's loading waits for it (externalLoading, told LOADING by the
	/// context): once the map's model is ready, it tells the loading screen it has loaded.
	/// </summary>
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
