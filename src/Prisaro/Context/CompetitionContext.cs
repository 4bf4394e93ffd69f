using Ownion.Event;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Context
{
	public class CompetitionContext : MainContext
	{
		public static readonly string COMPETITION_SCENE = "Competition";

		public override void Bind()
		{
			base.Bind();
			GetModel<MapModel>().isCompetition = true;
			BindController<InitializeObstaclesController>(ObstacleEvent.INITIALIZE);
		}

		public override void DispatchStartEvents()
		{
			base.DispatchStartEvents();
			dispatcher.Dispatch(new MVCEvent(ObstacleEvent.INITIALIZE));
		}
	}
}
