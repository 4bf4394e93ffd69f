using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class VisitingPaddockController : AbstractController
	{
		public static readonly string VISITING_PADDOCK_SCENE = "VisitingPaddock";

		private ApplicationModel _applicationModel;

		public override void CreationComplete()
		{
			_applicationModel = GetModel<ApplicationModel>();
		}

		public override void Execute()
		{
			_applicationModel.visitedPlayerId = GetEvent<VisitingPaddockEvent>().playerId;
			Dispatcher.Dispatch(new LoadingSceneEvent(LoadingSceneEvent.LOAD_SCENE, VISITING_PADDOCK_SCENE));
		}
	}
}
