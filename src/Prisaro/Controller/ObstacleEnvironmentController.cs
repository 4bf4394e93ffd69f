using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ObstacleEnvironmentController : AbstractController
	{
		private ObstacleModel _obstacleModel;

		public override void CreationComplete()
		{
			_obstacleModel = GetModel<ObstacleModel>();
		}

		public override void Execute()
		{
			if (evt.id == ObstacleEvent.ADD)
			{
				_obstacleModel.AddObstacles(GetEvent<ObstacleEvent>().obstacleMediators);
			}
			else if (evt.id == ObstacleEvent.REMOVE)
			{
				_obstacleModel.RemoveObstacles(GetEvent<ObstacleEvent>().obstacleMediators);
			}
			else if (evt.id == ObstacleEvent.SET_CURRENT)
			{
				_obstacleModel.current = GetEvent<MVCEvent<ObstacleMediator>>().content;
			}
		}
	}
}
